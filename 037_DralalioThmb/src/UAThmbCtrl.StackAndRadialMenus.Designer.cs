using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Dralalio.DbManager;
using Dralalio.UABarCodeUtils;
using Dralalio.Controls;
using Dralalio.Lib.General;
using Dralalio.Lib.PdfLib;
using Infragistics.Win.Printing;
using Dralalio.DocumentIntelligence;
using System.Windows.Forms.VisualStyles;
using Dralalio.Import.GetMyInvoices;

using common_cs;
using Dralalio.UACommonUD;
using Dralalio.Thmb;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        /// <summary>
        /// Calls EndInit and ResumeLayout for the tree, strips and menus, so it must run after they
        /// exist; each radial menu's WedgeCount equals its tool count.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAThmbCtrl));
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool1 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool2 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Löschen");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool3 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Rechts drehen");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool4 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Links drehen");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool5 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Als neue Heftung");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool6 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("An vorherige Heftung");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool7 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool8 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Löschen");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool9 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Heftung aufheben");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool10 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Seiten bearbeiten");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool11 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Leerseiten entfernen");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool12 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Aufrichten und speichern");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool13 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Rechts drehen und speichern");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool14 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Links drehen und speichern");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool15 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Umbenennen");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();

            this.tsmiExportAsXML_Doc.Name = "tsmiExportAsXML_Doc";
            this.tsmiExportAsXML_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsXML_Doc.Text = "XML";
            this.tsmiExportAsXML_Doc.Click += new System.EventHandler(this.tsmiExportAsXML_Doc_Click);
            // 
            // tsmiExporAsUDD2_Doc
            // 
            this.tsmiExporAsUDD2_Doc.Name = "tsmiExporAsUDD2_Doc";
            this.tsmiExporAsUDD2_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsUDD2_Doc.Text = "Austauschdatei";
            this.tsmiExporAsUDD2_Doc.Click += new System.EventHandler(this.tsmiExportAsUDD2_Doc_Click);
            // 
            // tsmikVK_Doc
            // 
            this.tsmikVK_Doc.Name = "tsmikVK_Doc";
            this.tsmikVK_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmikVK_Doc.Text = "KVK";
            this.tsmikVK_Doc.Visible = false;
            this.tsmikVK_Doc.Click += new System.EventHandler(this.tsmikVK_Doc_Click);
            this.tsmiExportAsCSV_Doc.Name = "tsmiExportAsCSV_Doc";
            this.tsmiExportAsCSV_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsCSV_Doc.Text = "CSV";
            this.tsmiExportAsCSV_Doc.Click += new System.EventHandler(this.tsmiExportAsCSV_Doc_Click);
            this.tsmiExportAsDatevXml_Doc.AutoToolTip = true;
            this.tsmiExportAsDatevXml_Doc.Name = "tsmiExportAsDatevXml_Doc";
            this.tsmiExportAsDatevXml_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevXml_Doc.Text = "DATEV Unternehmen online";
            this.tsmiExportAsDatevXml_Doc.ToolTipText = "Früher:   \"DATEV XML online \"";
            this.tsmiExportAsDatevXml_Doc.Click += new System.EventHandler(this.tsmiExportAsDatevXml_Doc_Click);
            // 
            // tsmiExportAsSapCSV_Doc
            // 
            this.tsmiExportAsSapCSV_Doc.Name = "tsmiExportAsSapCSV_Doc";
            this.tsmiExportAsSapCSV_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsSapCSV_Doc.Text = "SAP-CSV";
            this.tsmiExportAsSapCSV_Doc.Click += new System.EventHandler(this.tsmiExportAsSapCSV_Doc_Click_1);
            // 
            // tsmiExportAsKathagoCSV_Doc
            // 
            this.tsmiExportAsKathagoCSV_Doc.Name = "tsmiExportAsKathagoCSV_Doc";
            this.tsmiExportAsKathagoCSV_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsKathagoCSV_Doc.Text = "Karthago-CSV";
            this.tsmiExportAsKathagoCSV_Doc.Click += new System.EventHandler(this.tsmiExportAsKathagoCSV_Doc_Click);
            // 
            // tsmiWareneingangCSV_Doc
            // 
            this.tsmiWareneingangCSV_Doc.Name = "tsmiWareneingangCSV_Doc";
            this.tsmiWareneingangCSV_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiWareneingangCSV_Doc.Text = "Wareneingang-CSV";
            this.tsmiWareneingangCSV_Doc.Click += new System.EventHandler(this.tsmiWareneingangCSV_Doc_Click);
            // 
            // tsmiDatevRechnungswesenPro_Doc
            // 
            this.tsmiDatevRechnungswesenPro_Doc.Name = "tsmiDatevRechnungswesenPro_Doc";
            this.tsmiDatevRechnungswesenPro_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiDatevRechnungswesenPro_Doc.Text = "DATEV Rechnungswesen pro";
            this.tsmiDatevRechnungswesenPro_Doc.Click += new System.EventHandler(this.tsmiDatevRechnungswesenPro_Doc_Click);
            // 
            // tsmiExportAsDatevConnect_Doc
            // 
            this.tsmiExportAsDatevConnect_Doc.Name = "tsmiExportAsDatevConnect_Doc";
            this.tsmiExportAsDatevConnect_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevConnect_Doc.Text = "DATEVconnect";
            this.tsmiExportAsDatevConnect_Doc.Click += new System.EventHandler(this.tsmiExportAsDatevConnect_Doc_Click);

            // 
            // tsmiExportAsGetMyInvoices_Doc
            // 
            this.tsmiExportAsGetMyInvoices_Doc.Name = "tsmiExportAsGetMyInvoices_Doc";
            this.tsmiExportAsGetMyInvoices_Doc.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsGetMyInvoices_Doc.Text = "GetMyInvoices";
            this.tsmiExportAsGetMyInvoices_Doc.Click += new System.EventHandler(this.TsmiExportAsGetMyInvoices_Doc_Click);

            // 
            // tsmi_SaveAsPDFPortfolioDoc_Alone
            // 
            this.tsmi_SaveAsPDFPortfolioDoc_Alone.Name = "tsmi_SaveAsPDFPortfolioDoc_Alone";
            this.tsmi_SaveAsPDFPortfolioDoc_Alone.Size = new System.Drawing.Size(256, 22);
            this.tsmi_SaveAsPDFPortfolioDoc_Alone.Text = "Als PDF-Portfolio speichern...";
            this.tsmi_SaveAsPDFPortfolioDoc_Alone.Click += new System.EventHandler(this.tsmi_SaveAsPDFPortfolioDoc_Alone_Click);
            // 
            // tsmiSEPATransfer_Doc
            // 
            this.tsmiSEPATransfer_Doc.Name = "tsmiSEPATransfer_Doc";
            this.tsmiSEPATransfer_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiSEPATransfer_Doc.Text = "SEPA-Transfer";
            this.tsmiSEPATransfer_Doc.Click += new System.EventHandler(this.tsmiSEPATransfer_Doc_Click);
            // 
            // tss05_Doc
            // 
            this.tss05_Doc.Name = "tss05_Doc";
            this.tss05_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiSelectAll_Doc
            // 
            this.tsmiSelectAll_Doc.Name = "tsmiSelectAll_Doc";
            this.tsmiSelectAll_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiSelectAll_Doc.Text = "Alle markieren";
            this.tsmiSelectAll_Doc.Click += new System.EventHandler(this.tsmiSelectAll_Doc_Click);
            // 
            // tsmiRefreshTree_Doc
            // 
            this.tsmiRefreshTree_Doc.Name = "tsmiRefreshTree_Doc";
            this.tsmiRefreshTree_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiRefreshTree_Doc.Text = "Belegliste &aktualisieren";
            this.tsmiRefreshTree_Doc.Click += new System.EventHandler(this.tsmi_RefreshTree_Click);
            // 
            // tsmiHistorie_Doc
            // 
            this.tsmiHistorie_Doc.Name = "tsmiHistorie_Doc";
            this.tsmiHistorie_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiHistorie_Doc.Text = "Historie...";
            this.tsmiHistorie_Doc.Click += new System.EventHandler(this.tsmiHistorie_Doc_Click);
            // 
            // tsmiProperties_Doc
            // 
            this.tsmiProperties_Doc.Name = "tsmiProperties_Doc";
            this.tsmiProperties_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiProperties_Doc.Text = "Eigenschaften...";
            this.tsmiProperties_Doc.Click += new System.EventHandler(this.tsmi_Properties_Click);
            // 
            // cmsStack
            // 
            this.cmsStack.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddNew_Stack,
            this.tsmiEditPages_Stack,
            this.toolStripSeparator9,
            this.tsmiSetPersonenkonto,
            this.tsmiSetArchive_Stack,
            this.tss01_Stack,
            this.tsmiDoOCR_Stack,
            this.tsmiDelOcr_Stack,
            this.tsmiToCategorize_Stack,
            this.tsmiToAnalyze_Stack,          
            this.tsmiDataExtraction_Stack,
            this.tsmiDoArchive_Stack,
            this.tsmiDelEmptyFoulder,
            this.tsmiDocsDel_Stack,
            this.tsmiDel_Stack,
            this.tss02_Stack,
            this.tsmiPrint_Stack,
            this.tsmiSaveAs_Stack,
            this.tsmiSendAs_Stack,
            this.tsmiExportAs_Stack,
            this.tsmi_SaveAsPDFPortfolio_Stack,
            this.tsmiSEPATransfer_Stack,
            this.toolStripSeparator7,
            this.tsmi_Stack_RP,
            this.tss03_Stack,
            this.tsmiSelectAll_Stack,
            this.tsmiRefreshTree_Stack,
            this.tsmiProperties_Stack,
            this.tss04_Stack});
            this.cmsStack.Name = "cmsStack";
            this.cmsStack.Size = new System.Drawing.Size(229, 546);
            this.cmsStack.Opening += new System.ComponentModel.CancelEventHandler(this.cmsStack_Opening);
            // 
            // tsmiAddNew_Stack
            // 
            this.tsmiAddNew_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddNewFolder_Stack,
            this.tsmiAddNewDocument_Stack            
            ,this.tsmi_LoadFromDir
            ,this.tsmiAddNewFromGetMyInvoice_Stack
            });
            this.tsmiAddNew_Stack.Name = "tsmiAddNew_Stack";
            this.tsmiAddNew_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiAddNew_Stack.Text = "Neu";
            // 
            // tsmiAddNewFolder_Stack
            // 
            this.tsmiAddNewFolder_Stack.Name = "tsmiAddNewFolder_Stack";
            this.tsmiAddNewFolder_Stack.Size = new System.Drawing.Size(235, 22);
            this.tsmiAddNewFolder_Stack.Text = "Mappe";
            this.tsmiAddNewFolder_Stack.Click += new System.EventHandler(this.tsmi_AddMappe_Click);
            // 
            // tsmiAddNewDocument_Stack
            // 
            this.tsmiAddNewDocument_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiScann_Stack,
            this.tsmiAddPage_Stack});
            this.tsmiAddNewDocument_Stack.Name = "tsmiAddNewDocument_Stack";
            this.tsmiAddNewDocument_Stack.Size = new System.Drawing.Size(235, 22);
            this.tsmiAddNewDocument_Stack.Text = "Dokument";
            // 
            // tsmiScann_Stack
            // 
            this.tsmiScann_Stack.Name = "tsmiScann_Stack";
            this.tsmiScann_Stack.Size = new System.Drawing.Size(151, 22);
            this.tsmiScann_Stack.Text = "Scannen...";
            this.tsmiScann_Stack.Click += new System.EventHandler(this.tsmiScann_Stack_Click);
            // 
            // tsmiAddPage_Stack
            // 
            this.tsmiAddPage_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddasStandard_Stack,
            this.tsmiAddasMonochrom_Stack,
            this.tsmiAddasGrayscale_Stack,
            this.tsmiAddasNoConvert_Stack});
            this.tsmiAddPage_Stack.Name = "tsmiAddPage_Stack";
            this.tsmiAddPage_Stack.Size = new System.Drawing.Size(151, 22);
            this.tsmiAddPage_Stack.Text = "Hinzuladen als";
            this.tsmiAddPage_Stack.DropDownOpening += new System.EventHandler(this.tsmiAddPage_Stack_DropDownOpening);
            // 
            // tsmiAddasStandard_Stack
            // 
            this.tsmiAddasStandard_Stack.Name = "tsmiAddasStandard_Stack";
            this.tsmiAddasStandard_Stack.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasStandard_Stack.Text = "Standard (voreingestellte Konvertierung)";
            this.tsmiAddasStandard_Stack.Visible = false;
            this.tsmiAddasStandard_Stack.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiAddasMonochrom_Stack
            // 
            this.tsmiAddasMonochrom_Stack.Name = "tsmiAddasMonochrom_Stack";
            this.tsmiAddasMonochrom_Stack.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasMonochrom_Stack.Text = "Bitonal";
            this.tsmiAddasMonochrom_Stack.Click += new System.EventHandler(this.tsmiAddasMonochrom_Stack_Click);
            // 
            // tsmiAddasGrayscale_Stack
            // 
            this.tsmiAddasGrayscale_Stack.Name = "tsmiAddasGrayscale_Stack";
            this.tsmiAddasGrayscale_Stack.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasGrayscale_Stack.Text = "Graustufen";
            this.tsmiAddasGrayscale_Stack.Click += new System.EventHandler(this.tsmiAddasGrayscale_Stack_Click);
            // 
            // tsmiAddasNoConvert_Stack
            // 
            this.tsmiAddasNoConvert_Stack.Name = "tsmiAddasNoConvert_Stack";
            this.tsmiAddasNoConvert_Stack.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasNoConvert_Stack.Text = "Keine Konvertierung";
            this.tsmiAddasNoConvert_Stack.Click += new System.EventHandler(this.tsmiAddasNoConvert_Stack_Click);

            // 
            // tsmi_LoadFromDir
            // 
            this.tsmi_LoadFromDir.Name = "tsmi_LoadFromDir";
            this.tsmi_LoadFromDir.Size = new System.Drawing.Size(235, 22);
            this.tsmi_LoadFromDir.Text = "Verzeichnis einladen ...";
            this.tsmi_LoadFromDir.Click += new System.EventHandler(this.tsmi_LoadFromDir_Click);
            // 
            // tsmiAddNewFromGetMyInvoice_Stack
            // 
            this.tsmiAddNewFromGetMyInvoice_Stack.Name = "tsmiAddNewFromGetMyInvoice_Stack";
            this.tsmiAddNewFromGetMyInvoice_Stack.Size = new System.Drawing.Size(235, 22);
            this.tsmiAddNewFromGetMyInvoice_Stack.Text = "Aus GetMyInvoices einladen ...";
            this.tsmiAddNewFromGetMyInvoice_Stack.Click += new System.EventHandler(this.TsmiAddNewFromGetMyInvoices_Stack_Click);

            // 
            // tsmiEditPages_Stack
            // 
            this.tsmiEditPages_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelEmptyPage_Stack,
            this.tsmiErectAndSaveAllPages_Stack,
            this.tsmiRotateAndSaveRight_Stack,
            this.tsmiRotateAndSaveLeft_Stack});
            this.tsmiEditPages_Stack.Name = "tsmiEditPages_Stack";
            this.tsmiEditPages_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiEditPages_Stack.Text = "Seiten bearbeiten";
            this.tsmiEditPages_Stack.DropDownOpening += new System.EventHandler(this.tsmiEditPages_Stack_DropDownOpening);
            this.tsmiEditPages_Stack.EnabledChanged += new System.EventHandler(this.tsmiEditPages_Stack_EnabledChanged);
            // 
            // tsmiDelEmptyPage_Stack
            // 
            this.tsmiDelEmptyPage_Stack.Name = "tsmiDelEmptyPage_Stack";
            this.tsmiDelEmptyPage_Stack.Size = new System.Drawing.Size(227, 22);
            this.tsmiDelEmptyPage_Stack.Text = "Leerseiten entfernen";
            this.tsmiDelEmptyPage_Stack.Click += new System.EventHandler(this.tsmiDelEmptyPage_Stack_Click);
            // 
            // tsmiErectAndSaveAllPages_Stack
            // 
            this.tsmiErectAndSaveAllPages_Stack.Name = "tsmiErectAndSaveAllPages_Stack";
            this.tsmiErectAndSaveAllPages_Stack.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectAndSaveAllPages_Stack.Text = "Aufrichten und speichern";
            this.tsmiErectAndSaveAllPages_Stack.Click += new System.EventHandler(this.tsmiErectAndSaveAllPages_Stack_Click);
            // 
            // tsmiRotateAndSaveRight_Stack
            // 
            this.tsmiRotateAndSaveRight_Stack.Name = "tsmiRotateAndSaveRight_Stack";
            this.tsmiRotateAndSaveRight_Stack.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Stack.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Stack.Click += new System.EventHandler(this.tsmiRotateAndSaveRight_Stack_Click);
            // 
            // tsmiRotateAndSaveLeft_Stack
            // 
            this.tsmiRotateAndSaveLeft_Stack.Name = "tsmiRotateAndSaveLeft_Stack";
            this.tsmiRotateAndSaveLeft_Stack.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Stack.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Stack.Click += new System.EventHandler(this.tsmiRotateAndSaveLeft_Stack_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiSetPersonenkonto
            // 
            this.tsmiSetPersonenkonto.Name = "tsmiSetPersonenkonto";
            this.tsmiSetPersonenkonto.Size = new System.Drawing.Size(228, 22);
            this.tsmiSetPersonenkonto.Text = "Personenkonto setzen ...";
            this.tsmiSetPersonenkonto.Click += new System.EventHandler(this.tsmiSetPersonenkonto_Click);
            // 
            // tsmiSetArchive_Stack
            // 
            this.tsmiSetArchive_Stack.Name = "tsmiSetArchive_Stack";
            this.tsmiSetArchive_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiSetArchive_Stack.Text = "Archiv setzen ...";
            this.tsmiSetArchive_Stack.Click += new System.EventHandler(this.tsmiSetArchive_Stack_Click);
            // 
            // tss01_Stack
            // 
            this.tss01_Stack.Name = "tss01_Stack";
            this.tss01_Stack.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiDoOCR_Stack
            // 
            this.tsmiDoOCR_Stack.Name = "tsmiDoOCR_Stack";
            this.tsmiDoOCR_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiDoOCR_Stack.Text = "Texte erkennen";
            this.tsmiDoOCR_Stack.Click += new System.EventHandler(this.tsmiDoOCR_Stack_Click);
            // 
            // tsmiDelOcr_Stack
            // 
            this.tsmiDelOcr_Stack.Name = "tsmiDelOcr_Stack";
            this.tsmiDelOcr_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiDelOcr_Stack.Text = "Erkannte Texte löschen";
            this.tsmiDelOcr_Stack.Click += new System.EventHandler(this.tsmiDelOcr_Stack_Click);
            // 
            // tsmiToCategorize_Stack
            // 
            this.tsmiToCategorize_Stack.Name = "tsmiToCategorize_Stack";
            this.tsmiToCategorize_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiToCategorize_Stack.Text = "Klassifizieren";
            this.tsmiToCategorize_Stack.Click += new System.EventHandler(this.tsmiToCategorize_Stack_Click);
            // 
            // tsmiToAnalyze_Stack
            // 
            this.tsmiToAnalyze_Stack.Name = "tsmiToAnalyze_Stack";
            this.tsmiToAnalyze_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiToAnalyze_Stack.Text = "Analysieren";
            this.tsmiToAnalyze_Stack.Click += new System.EventHandler(this.tsmiToAnalyze_Stack_Click);
            // 
            // tsmiDataExtraction_Stack
            // 
            this.tsmiDataExtraction_Stack.Name = "tsmiDataExtraction_Stack";
            this.tsmiDataExtraction_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiDataExtraction_Stack.Text = "Datenextraktion";
            this.tsmiDataExtraction_Stack.Click += new System.EventHandler(this.tsmiDataExtraction_Stack_Click);
            // 
            // tsmiDoArchive_Stack
            // 
            this.tsmiDoArchive_Stack.Name = "tsmiDoArchive_Stack";
            this.tsmiDoArchive_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiDoArchive_Stack.Text = "Archivieren";
            this.tsmiDoArchive_Stack.Click += new System.EventHandler(this.tsmiDoArchive_Stack_Click);
            // 
            // tsmiDelEmptyFoulder
            // 
            this.tsmiDelEmptyFoulder.Name = "tsmiDelEmptyFoulder";
            this.tsmiDelEmptyFoulder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDelEmptyFoulder.Text = "Leere Mappen löschen";
            this.tsmiDelEmptyFoulder.Click += new System.EventHandler(this.tsmiDelEmptyFoulder_Click);
            // 
            // tsmiDocsDel_Stack
            // 
            this.tsmiDocsDel_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDocsDelArchived_Stack,
            this.tsmiDocsDelExportedDMS_Stack,
            this.tsmiDocsDelExportedFiBu_Stack});
            this.tsmiDocsDel_Stack.Name = "tsmiDocsDel_Stack";
            this.tsmiDocsDel_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiDocsDel_Stack.Text = "Heftungen löschen ";
            this.tsmiDocsDel_Stack.EnabledChanged += new System.EventHandler(this.tsmiDocsDel_Stack_EnabledChanged);
            // 
            // tsmiDocsDelArchived_Stack
            // 
            this.tsmiDocsDelArchived_Stack.Name = "tsmiDocsDelArchived_Stack";
            this.tsmiDocsDelArchived_Stack.Size = new System.Drawing.Size(209, 22);
            this.tsmiDocsDelArchived_Stack.Text = "mit Status Archiviert";
            this.tsmiDocsDelArchived_Stack.Click += new System.EventHandler(this.tsmiDocsDelArchived_Stack_Click);
            // 
            // tsmiDocsDelExportedDMS_Stack
            // 
            this.tsmiDocsDelExportedDMS_Stack.Name = "tsmiDocsDelExportedDMS_Stack";
            this.tsmiDocsDelExportedDMS_Stack.Size = new System.Drawing.Size(209, 22);
            this.tsmiDocsDelExportedDMS_Stack.Text = "mit Status Exportiert DMS";
            this.tsmiDocsDelExportedDMS_Stack.Click += new System.EventHandler(this.tsmiDocsDelExportedDMS_Stack_Click);
            // 
            // tsmiDocsDelExportedFiBu_Stack
            // 
            this.tsmiDocsDelExportedFiBu_Stack.Name = "tsmiDocsDelExportedFiBu_Stack";
            this.tsmiDocsDelExportedFiBu_Stack.Size = new System.Drawing.Size(209, 22);
            this.tsmiDocsDelExportedFiBu_Stack.Text = "mit Status Exportiert FiBu";
            this.tsmiDocsDelExportedFiBu_Stack.Click += new System.EventHandler(this.tsmiDocsDelExportedFiBu_Stack_Click);
            // 
            // tsmiDel_Stack
            // 
            this.tsmiDel_Stack.Name = "tsmiDel_Stack";
            this.tsmiDel_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiDel_Stack.Text = "Stapel leeren";
            this.tsmiDel_Stack.Click += new System.EventHandler(this.tsmiDel_Stack_Click);
            // 
            // tss02_Stack
            // 
            this.tss02_Stack.Name = "tss02_Stack";
            this.tss02_Stack.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiPrint_Stack
            // 
            this.tsmiPrint_Stack.Name = "tsmiPrint_Stack";
            this.tsmiPrint_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiPrint_Stack.Text = "Drucken...";
            this.tsmiPrint_Stack.Click += new System.EventHandler(this.tsmi_Drucken_Click);
            // 
            // tsmiSaveAs_Stack
            // 
            this.tsmiSaveAs_Stack.Name = "tsmiSaveAs_Stack";
            this.tsmiSaveAs_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiSaveAs_Stack.Text = "Speichern unter...";
            this.tsmiSaveAs_Stack.Click += new System.EventHandler(this.tsmiSaveAs_Stack_Click);
            // 
            // tsmiSendAs_Stack
            // 
            this.tsmiSendAs_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_StandardWorkflow_Stack,
            this.tsmi_KreditorWorkflow_Stack,
            this.tsmi_workflowMitExternemBenutzer_Stack,
            this.tsmiWorkflowServer_Stack,
            this.tsmiUCOrdnerWF_Stack,
            this.tssBeforeEMail_Stack,
            this.tsmiSendAsEMail_Stack});
            this.tsmiSendAs_Stack.Name = "tsmiSendAs_Stack";
            this.tsmiSendAs_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiSendAs_Stack.Text = "Senden als";
            this.tsmiSendAs_Stack.EnabledChanged += new System.EventHandler(this.tsmiSendAs_Stack_EnabledChanged);
            // 
            // tsmi_StandardWorkflow_Stack
            // 
            this.tsmi_StandardWorkflow_Stack.Name = "tsmi_StandardWorkflow_Stack";
            this.tsmi_StandardWorkflow_Stack.Size = new System.Drawing.Size(257, 22);
            this.tsmi_StandardWorkflow_Stack.Text = "Standardworkflow";
            this.tsmi_StandardWorkflow_Stack.Click += new System.EventHandler(this.tsmiStandardWorkflow_Stack_Click);
            // 
            // tsmi_KreditorWorkflow_Stack
            // 
            this.tsmi_KreditorWorkflow_Stack.Name = "tsmi_KreditorWorkflow_Stack";
            this.tsmi_KreditorWorkflow_Stack.Size = new System.Drawing.Size(257, 22);
            this.tsmi_KreditorWorkflow_Stack.Text = "kontoabhängiger Workflow";
            this.tsmi_KreditorWorkflow_Stack.Click += new System.EventHandler(this.tsmi_KreditorWorkflow_Stack_Click);
            // 
            // tsmi_workflowMitExternemBenutzer_Stack
            // 
            this.tsmi_workflowMitExternemBenutzer_Stack.Name = "tsmi_workflowMitExternemBenutzer_Stack";
            this.tsmi_workflowMitExternemBenutzer_Stack.Size = new System.Drawing.Size(257, 22);
            this.tsmi_workflowMitExternemBenutzer_Stack.Text = "Workflow mit externem Benutzer...";
            this.tsmi_workflowMitExternemBenutzer_Stack.Click += new System.EventHandler(this.tsmi_workflowMitExternemBenutzer_Stack_Click);
            // 
            // tsmiWorkflowServer_Stack
            // 
            this.tsmiWorkflowServer_Stack.Name = "tsmiWorkflowServer_Stack";
            this.tsmiWorkflowServer_Stack.Size = new System.Drawing.Size(257, 22);
            this.tsmiWorkflowServer_Stack.Text = "Workflow...";
            this.tsmiWorkflowServer_Stack.Click += new System.EventHandler(this.tsmiWorkflowServer_Stack_Click);
            // 
            // tsmiUCOrdnerWF_Stack
            // 
            this.tsmiUCOrdnerWF_Stack.Name = "tsmiUCOrdnerWF_Stack";
            this.tsmiUCOrdnerWF_Stack.Size = new System.Drawing.Size(257, 22);
            this.tsmiUCOrdnerWF_Stack.Text = "ordnerabhängige Workflows";
            this.tsmiUCOrdnerWF_Stack.Click += new System.EventHandler(this.tsmiUCOrdnerWF_Stack_Click);
            // 
            // tssBeforeEMail_Stack
            // 
            this.tssBeforeEMail_Stack.Name = "tssBeforeEMail_Stack";
            this.tssBeforeEMail_Stack.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmiSendAsEMail_Stack
            // 
            this.tsmiSendAsEMail_Stack.Name = "tsmiSendAsEMail_Stack";
            this.tsmiSendAsEMail_Stack.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsEMail_Stack.Text = "E-Mail...";
            this.tsmiSendAsEMail_Stack.Click += new System.EventHandler(this.tsmiSendAsEMail_Stack_Click);
            // 
            // tsmiExportAs_Stack
            // 
            this.tsmiExportAs_Stack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExporAsXml_Stack,
            this.tsmiExporAsUDD2_Stack,
            this.tsmikVK_Stack,
            this.tsmiExportAsCSV_Stack,
            this.tsmiExporAsDatevXml_Stack,
            this.tsmiExporAsSapCSV_Stack,
            this.tsmiExportAsKathagoCSV_Stack,
            this.tsmiWareneingangCSV_Stack,
            this.tsmiDatevRechnungswesenPro_Stack,
            this.tsmiExportAsDatevConnect_Stack,
            this.tsmiExportAsGetMyInvoices_Stack
            });
            this.tsmiExportAs_Stack.Name = "tsmiExportAs_Stack";
            this.tsmiExportAs_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiExportAs_Stack.Text = "Export";
            this.tsmiExportAs_Stack.EnabledChanged += new System.EventHandler(this.tsmiExportAs_Stack_EnabledChanged);
            // 
            // tsmiExporAsXml_Stack
            // 
            this.tsmiExporAsXml_Stack.Name = "tsmiExporAsXml_Stack";
            this.tsmiExporAsXml_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsXml_Stack.Text = "XML";
            this.tsmiExporAsXml_Stack.Click += new System.EventHandler(this.tsmiExportAsXml_Stack_Click);
            // 
            // tsmiExporAsUDD2_Stack
            // 
            this.tsmiExporAsUDD2_Stack.Name = "tsmiExporAsUDD2_Stack";
            this.tsmiExporAsUDD2_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsUDD2_Stack.Text = "Austauschdatei";
            this.tsmiExporAsUDD2_Stack.Click += new System.EventHandler(this.tsmiExportAsUDD2_Stack_Click);
            // 
            // tsmikVK_Stack
            // 
            this.tsmikVK_Stack.Name = "tsmikVK_Stack";
            this.tsmikVK_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmikVK_Stack.Text = "KVK";
            this.tsmikVK_Stack.Visible = false;
            this.tsmikVK_Stack.Click += new System.EventHandler(this.tsmiKVK_Stack_Click);
            // 
            // tsmiExportAsCSV_Stack
            // 
            this.tsmiExportAsCSV_Stack.Name = "tsmiExportAsCSV_Stack";
            this.tsmiExportAsCSV_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsCSV_Stack.Text = "CSV";
            this.tsmiExportAsCSV_Stack.Click += new System.EventHandler(this.tsmiExportAsCSV_Stack_Click);
            // 
            // tsmiExporAsDatevXml_Stack
            // 
            this.tsmiExporAsDatevXml_Stack.AutoToolTip = true;
            this.tsmiExporAsDatevXml_Stack.Name = "tsmiExporAsDatevXml_Stack";
            this.tsmiExporAsDatevXml_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsDatevXml_Stack.Text = "DATEV Unternehmen online";
            this.tsmiExporAsDatevXml_Stack.ToolTipText = "Früher:   \"DATEV XML online \"";
            this.tsmiExporAsDatevXml_Stack.Click += new System.EventHandler(this.tsmiExportAsDatevXml_Stack_Click);
            // 
            // tsmiExporAsSapCSV_Stack
            // 
            this.tsmiExporAsSapCSV_Stack.Name = "tsmiExporAsSapCSV_Stack";
            this.tsmiExporAsSapCSV_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsSapCSV_Stack.Text = "SAP-CSV";
            this.tsmiExporAsSapCSV_Stack.Click += new System.EventHandler(this.tsmiExporAsSapCSV_Stack_Click);
            // 
            // tsmiExportAsKathagoCSV_Stack
            // 
            this.tsmiExportAsKathagoCSV_Stack.Name = "tsmiExportAsKathagoCSV_Stack";
            this.tsmiExportAsKathagoCSV_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsKathagoCSV_Stack.Text = "Karthago-CSV";
            this.tsmiExportAsKathagoCSV_Stack.Click += new System.EventHandler(this.tsmiExportAsKathagoCSV_Stack_Click);
            // 
            // tsmiWareneingangCSV_Stack
            // 
            this.tsmiWareneingangCSV_Stack.Name = "tsmiWareneingangCSV_Stack";
            this.tsmiWareneingangCSV_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiWareneingangCSV_Stack.Text = "Wareneingang-CSV";
            this.tsmiWareneingangCSV_Stack.Click += new System.EventHandler(this.tsmiWareneingangCSV_Stack_Click);
            // 
            // tsmiDatevRechnungswesenPro_Stack
            // 
            this.tsmiDatevRechnungswesenPro_Stack.Name = "tsmiDatevRechnungswesenPro_Stack";
            this.tsmiDatevRechnungswesenPro_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiDatevRechnungswesenPro_Stack.Text = "DATEV Rechnungswesen pro";
            this.tsmiDatevRechnungswesenPro_Stack.Click += new System.EventHandler(this.tsmiDatevRechnungswesenPro_Stack_Click);
            // 
            // tsmiExportAsDatevConnect_Stack
            // 
            this.tsmiExportAsDatevConnect_Stack.Name = "tsmiExportAsDatevConnect_Stack";
            this.tsmiExportAsDatevConnect_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevConnect_Stack.Text = "DATEVconnect";
            this.tsmiExportAsDatevConnect_Stack.Click += new System.EventHandler(this.tsmiExportAsDatevConnect_Stack_Click);
            // 
            // tsmiExportAsGetMyInvoices_Stack
            // 
            this.tsmiExportAsGetMyInvoices_Stack.Name = "tsmiExportAsGetMyInvoices_Stack";
            this.tsmiExportAsGetMyInvoices_Stack.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsGetMyInvoices_Stack.Text = "GetMyInvoices";
            this.tsmiExportAsGetMyInvoices_Stack.Click += new System.EventHandler(this.TsmiExportAsGetMyInvoices_Stack_Click);

            // 
            // tsmi_SaveAsPDFPortfolio_Stack
            // 
            this.tsmi_SaveAsPDFPortfolio_Stack.Name = "tsmi_SaveAsPDFPortfolio_Stack";
            this.tsmi_SaveAsPDFPortfolio_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmi_SaveAsPDFPortfolio_Stack.Text = "Als PDF-Portfolio speichern...";
            this.tsmi_SaveAsPDFPortfolio_Stack.Click += new System.EventHandler(this.tsmi_SaveAsPDFPortfolio_Stack_Click);
            // 
            // tsmiSEPATransfer_Stack
            // 
            this.tsmiSEPATransfer_Stack.Name = "tsmiSEPATransfer_Stack";
            this.tsmiSEPATransfer_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiSEPATransfer_Stack.Text = "SEPA-Transfer";
            this.tsmiSEPATransfer_Stack.Click += new System.EventHandler(this.tsmiSEPATransfer_Stack_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmi_Stack_RP
            // 
            this.tsmi_Stack_RP.Name = "tsmi_Stack_RP";
            this.tsmi_Stack_RP.Size = new System.Drawing.Size(228, 22);
            this.tsmi_Stack_RP.Text = "Rechnungsprüfung...";
            this.tsmi_Stack_RP.Click += new System.EventHandler(this.tsmi_Stack_RP_Click);
            // 
            // tss03_Stack
            // 
            this.tss03_Stack.Name = "tss03_Stack";
            this.tss03_Stack.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiSelectAll_Stack
            // 
            this.tsmiSelectAll_Stack.Name = "tsmiSelectAll_Stack";
            this.tsmiSelectAll_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiSelectAll_Stack.Text = "Alle markieren";
            this.tsmiSelectAll_Stack.Click += new System.EventHandler(this.tsmiSelectAll_Stack_Click);
            // 
            // tsmiRefreshTree_Stack
            // 
            this.tsmiRefreshTree_Stack.Name = "tsmiRefreshTree_Stack";
            this.tsmiRefreshTree_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiRefreshTree_Stack.Text = "Belegliste &aktualisieren";
            this.tsmiRefreshTree_Stack.Click += new System.EventHandler(this.tsmi_RefreshTree_Click);
            // 
            // tsmiProperties_Stack
            // 
            this.tsmiProperties_Stack.Name = "tsmiProperties_Stack";
            this.tsmiProperties_Stack.Size = new System.Drawing.Size(228, 22);
            this.tsmiProperties_Stack.Text = "Eigenschaften...";
            this.tsmiProperties_Stack.Click += new System.EventHandler(this.tsmi_Properties_Click);
            // 
            // tss04_Stack
            // 
            this.tss04_Stack.Name = "tss04_Stack";
            this.tss04_Stack.Size = new System.Drawing.Size(225, 6);
            this.tss04_Stack.Visible = false;
            // 
            // cmsFolderAloneReadOnly
            // 
            this.cmsFolderAloneReadOnly.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAnfrageAbschliessen,
            this.tss1_FolderRO,
            this.tsmiDoArchive_FolderRO,
            this.toolStripSeparator5,
            this.tsmiPrint_FolderRO,
            this.tsmiSaveAs_FolderRO,
            this.tsmiSendAs_FolderRO,
            this.tsmiExportAs_FolderRO,
            this.toolStripSeparator6,
            this.tsmiSelectAll_FolderRO,
            this.tsmiRefreshTree_FolderRO,
            this.tsmiProperties_FolderRO});
            this.cmsFolderAloneReadOnly.Name = "cmsFolderAlone";
            this.cmsFolderAloneReadOnly.Size = new System.Drawing.Size(194, 220);
            // 
            // tsmAnfrageAbschliessen
            // 
            this.tsmAnfrageAbschliessen.Name = "tsmAnfrageAbschliessen";
            this.tsmAnfrageAbschliessen.Size = new System.Drawing.Size(193, 22);
            this.tsmAnfrageAbschliessen.Text = "Anfrage abschließen";
            this.tsmAnfrageAbschliessen.Click += new System.EventHandler(this.tsmiAnfrageAbschliessen_Click);
            // 
            // tss1_FolderRO
            // 
            this.tss1_FolderRO.Name = "tss1_FolderRO";
            this.tss1_FolderRO.Size = new System.Drawing.Size(190, 6);
            // 
            // tsmiDoArchive_FolderRO
            // 
            this.tsmiDoArchive_FolderRO.Name = "tsmiDoArchive_FolderRO";
            this.tsmiDoArchive_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiDoArchive_FolderRO.Text = "Archivieren";
            this.tsmiDoArchive_FolderRO.Click += new System.EventHandler(this.tsmiDoArchive_Folder_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(190, 6);
            // 
            // tsmiPrint_FolderRO
            // 
            this.tsmiPrint_FolderRO.Name = "tsmiPrint_FolderRO";
            this.tsmiPrint_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiPrint_FolderRO.Text = "Drucken...";
            this.tsmiPrint_FolderRO.Click += new System.EventHandler(this.tsmi_Drucken_Click);
            // 
            // tsmiSaveAs_FolderRO
            // 
            this.tsmiSaveAs_FolderRO.Name = "tsmiSaveAs_FolderRO";
            this.tsmiSaveAs_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiSaveAs_FolderRO.Text = "Speichern unter...";
            this.tsmiSaveAs_FolderRO.Click += new System.EventHandler(this.tsmiSaveAs_Folder_Click);
            // 
            // tsmiSendAs_FolderRO
            // 
            this.tsmiSendAs_FolderRO.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSendAsEMail_FolderRO});
            this.tsmiSendAs_FolderRO.Name = "tsmiSendAs_FolderRO";
            this.tsmiSendAs_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiSendAs_FolderRO.Text = "Senden als";
            this.tsmiSendAs_FolderRO.EnabledChanged += new System.EventHandler(this.tsmiSendAs_Folder_EnabledChanged);
            // 
            // tsmiSendAsEMail_FolderRO
            // 
            this.tsmiSendAsEMail_FolderRO.Name = "tsmiSendAsEMail_FolderRO";
            this.tsmiSendAsEMail_FolderRO.Size = new System.Drawing.Size(117, 22);
            this.tsmiSendAsEMail_FolderRO.Text = "E-Mail...";
            this.tsmiSendAsEMail_FolderRO.Click += new System.EventHandler(this.tsmiSendAsEMail_Folder_Click);
            // 
            // tsmiExportAs_FolderRO
            // 
            this.tsmiExportAs_FolderRO.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportAsXML_FolderRO,
            this.tsmiExporAsUDD2_FolderRO});
            this.tsmiExportAs_FolderRO.Name = "tsmiExportAs_FolderRO";
            this.tsmiExportAs_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiExportAs_FolderRO.Text = "Export";
            this.tsmiExportAs_FolderRO.EnabledChanged += new System.EventHandler(this.tsmiExportAs_Folder_EnabledChanged);
            // 
            // tsmiExportAsXML_FolderRO
            // 
            this.tsmiExportAsXML_FolderRO.Name = "tsmiExportAsXML_FolderRO";
            this.tsmiExportAsXML_FolderRO.Size = new System.Drawing.Size(155, 22);
            this.tsmiExportAsXML_FolderRO.Text = "XML";
            this.tsmiExportAsXML_FolderRO.Click += new System.EventHandler(this.tsmiExportAsXML_Folder_Click);
            // 
            // tsmiExporAsUDD2_FolderRO
            // 
            this.tsmiExporAsUDD2_FolderRO.Name = "tsmiExporAsUDD2_FolderRO";
            this.tsmiExporAsUDD2_FolderRO.Size = new System.Drawing.Size(155, 22);
            this.tsmiExporAsUDD2_FolderRO.Text = "Austauschdatei";
            this.tsmiExporAsUDD2_FolderRO.Click += new System.EventHandler(this.tsmiExportAsUDD2_Folder_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(190, 6);
            // 
            // tsmiSelectAll_FolderRO
            // 
            this.tsmiSelectAll_FolderRO.Name = "tsmiSelectAll_FolderRO";
            this.tsmiSelectAll_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiSelectAll_FolderRO.Text = "Alle markieren";
            this.tsmiSelectAll_FolderRO.Click += new System.EventHandler(this.tsmiSelectAll_Folder_Click);
            // 
            // tsmiRefreshTree_FolderRO
            // 
            this.tsmiRefreshTree_FolderRO.Name = "tsmiRefreshTree_FolderRO";
            this.tsmiRefreshTree_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiRefreshTree_FolderRO.Text = "Belegliste &aktualisieren";
            this.tsmiRefreshTree_FolderRO.Click += new System.EventHandler(this.tsmi_RefreshTree_Click);
            // 
            // tsmiProperties_FolderRO
            // 
            this.tsmiProperties_FolderRO.Name = "tsmiProperties_FolderRO";
            this.tsmiProperties_FolderRO.Size = new System.Drawing.Size(193, 22);
            this.tsmiProperties_FolderRO.Text = "Eigenschaften...";
            this.tsmiProperties_FolderRO.Click += new System.EventHandler(this.tsmi_Properties_Click);
            // 
            // cmsJOB_WORKING
            // 
            this.cmsJOB_WORKING.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiJobAktionCancel});
            this.cmsJOB_WORKING.Name = "cmsJOB_WORKING";
            this.cmsJOB_WORKING.Size = new System.Drawing.Size(169, 26);
            this.cmsJOB_WORKING.Opening += new System.ComponentModel.CancelEventHandler(this.CmsJOB_WORKING_Opening);
            // 
            // tsmiJobAktionCancel
            // 
            this.tsmiJobAktionCancel.Name = "tsmiJobAktionCancel";
            this.tsmiJobAktionCancel.Size = new System.Drawing.Size(168, 22);
            this.tsmiJobAktionCancel.Text = "Aktion abbrechen";
            this.tsmiJobAktionCancel.Click += new System.EventHandler(this.tsmiJobAktionCancel_Click);
            // 
            // radialMenuPage
            // 
            radialMenuTool1.Checkable = true;
            radialMenuTool1.Checked = true;
            radialMenuTool2.Key = "Löschen";
            radialMenuTool2.Text = "Löschen";
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            radialMenuTool2.ToolSettings.Appearance = appearance2;
            radialMenuTool2.ToolTipText = "Löschen";
            radialMenuTool2.VisiblePosition = 0;
            radialMenuTool3.Key = "Rechts drehen";
            radialMenuTool3.Text = "Rechts drehen";
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            radialMenuTool3.ToolSettings.Appearance = appearance3;
            radialMenuTool3.ToolTipText = "Rechts drehen";
            radialMenuTool3.VisiblePosition = 2;
            radialMenuTool4.Key = "Links drehen";
            radialMenuTool4.Text = "Links drehen";
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            radialMenuTool4.ToolSettings.Appearance = appearance4;
            radialMenuTool4.ToolTipText = "Links drehen";
            radialMenuTool4.VisiblePosition = 3;
            radialMenuTool5.Key = "Als neue Heftung";
            radialMenuTool5.Text = "Als neue Heftung";
            appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
            radialMenuTool5.ToolSettings.Appearance = appearance5;
            radialMenuTool5.ToolTipText = "In neue Heftung zusammenführen";
            radialMenuTool5.VisiblePosition = 1;
            radialMenuTool6.Key = "An vorherige Heftung";
            radialMenuTool6.Text = "An vorherige Heftung";
            appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
            radialMenuTool6.ToolSettings.Appearance = appearance6;
            radialMenuTool6.ToolTipText = "An vorherige Heftung anhängen";
            radialMenuTool6.VisiblePosition = 4;
            radialMenuTool1.Tools.Add(radialMenuTool2);
            radialMenuTool1.Tools.Add(radialMenuTool3);
            radialMenuTool1.Tools.Add(radialMenuTool4);
            radialMenuTool1.Tools.Add(radialMenuTool5);
            radialMenuTool1.Tools.Add(radialMenuTool6);
            this.radialMenuPage.CenterTool = radialMenuTool1;
            this.radialMenuPage.MenuSettings.CenterButtonImageSize = new System.Drawing.Size(50, 50);
            appearance7.BackColor = System.Drawing.Color.FromArgb(180, 215, 243);
            this.radialMenuPage.MenuSettings.OuterRingAppearance = appearance7;
            this.radialMenuPage.MenuSettings.Size = new System.Drawing.Size(350, 350);
            this.radialMenuPage.MenuSettings.WedgeCount = 5;
            this.radialMenuPage.OwningControl = this;
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            this.radialMenuPage.ToolSettings.CenterBackButtonAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuPage.ToolSettings.CenterButtonAppearance = appearance9;
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            this.radialMenuPage.ToolSettings.CenterToggleButtonAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuPage.ToolSettings.DrillDownButtonAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.radialMenuPage.ToolSettings.DrillDownButtonHotTrackAppearance = appearance12;
            appearance13.BorderColor2 = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuPage.ToolSettings.InnerToolAreaHotTrackAppearance = appearance13;
            this.radialMenuPage.ToolSettings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            appearance14.BorderColor = System.Drawing.Color.FromArgb(51, 147, 223);
            appearance14.FontData.Name = "Arial";
            appearance14.FontData.SizeInPoints = 16F;
            appearance14.ForeColor = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuPage.ToolSettings.ToolTipAppearance = appearance14;
            this.radialMenuPage.ToolClick += new System.EventHandler<Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs>(this.radialMenuPage_ToolClick);
            // 
            // radialMenuDocument
            // 
            radialMenuTool7.Checkable = true;
            radialMenuTool7.Checked = true;
            radialMenuTool8.Key = "Löschen";
            radialMenuTool8.Text = "Löschen";
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            radialMenuTool8.ToolSettings.Appearance = appearance15;
            radialMenuTool8.ToolTipText = "Löschen";
            radialMenuTool8.VisiblePosition = 0;
            radialMenuTool9.Key = "Heftung aufheben";
            radialMenuTool9.Text = "Heftung aufheben";
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            radialMenuTool9.ToolSettings.Appearance = appearance16;
            radialMenuTool9.ToolTipText = "Heftung aufheben";
            radialMenuTool9.VisiblePosition = 1;
            radialMenuTool10.Key = "Seiten bearbeiten";
            radialMenuTool10.Text = "Seiten bearbeiten";
            radialMenuTool11.Key = "Leerseiten entfernen";
            radialMenuTool11.Text = "Leerseiten entfernen";
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            radialMenuTool11.ToolSettings.Appearance = appearance17;
            radialMenuTool11.ToolTipText = "Leerseiten entfernen";
            radialMenuTool11.VisiblePosition = 2;
            radialMenuTool12.Key = "Aufrichten und speichern";
            radialMenuTool12.Text = "Aufrichten";
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            radialMenuTool12.ToolSettings.Appearance = appearance18;
            radialMenuTool12.ToolTipText = "Aufrichten und speichern";
            radialMenuTool12.VisiblePosition = 0;
            radialMenuTool13.Key = "Rechts drehen und speichern";
            radialMenuTool13.Text = "Rechts drehen";
            appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            radialMenuTool13.ToolSettings.Appearance = appearance19;
            radialMenuTool13.ToolTipText = "Rechts drehen und speichern";
            radialMenuTool13.VisiblePosition = 1;
            radialMenuTool14.Key = "Links drehen und speichern";
            radialMenuTool14.Text = "Links drehen";
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            radialMenuTool14.ToolSettings.Appearance = appearance20;
            radialMenuTool14.ToolTipText = "Links drehen und speichern";
            radialMenuTool14.VisiblePosition = 3;
            radialMenuTool10.Tools.Add(radialMenuTool11);
            radialMenuTool10.Tools.Add(radialMenuTool12);
            radialMenuTool10.Tools.Add(radialMenuTool13);
            radialMenuTool10.Tools.Add(radialMenuTool14);
            appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
            radialMenuTool10.ToolSettings.Appearance = appearance21;
            radialMenuTool10.ToolTipText = "Seiten bearbeiten";
            radialMenuTool10.VisiblePosition = 2;
            radialMenuTool15.Key = "Umbenennen";
            radialMenuTool15.Text = "Umbenennen";
            appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
            radialMenuTool15.ToolSettings.Appearance = appearance22;
            radialMenuTool15.ToolTipText = "Umbenennen";
            radialMenuTool15.VisiblePosition = 3;
            radialMenuTool7.Tools.Add(radialMenuTool8);
            radialMenuTool7.Tools.Add(radialMenuTool9);
            radialMenuTool7.Tools.Add(radialMenuTool10);
            radialMenuTool7.Tools.Add(radialMenuTool15);
            this.radialMenuDocument.CenterTool = radialMenuTool7;
            this.radialMenuDocument.MenuSettings.CenterButtonImageSize = new System.Drawing.Size(50, 50);
            appearance23.BackColor = System.Drawing.Color.FromArgb(180, 215, 243);
            this.radialMenuDocument.MenuSettings.OuterRingAppearance = appearance23;
            this.radialMenuDocument.MenuSettings.Size = new System.Drawing.Size(350, 350);
            this.radialMenuDocument.MenuSettings.WedgeCount = 4;
            this.radialMenuDocument.OwningControl = this;
            appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
            this.radialMenuDocument.ToolSettings.CenterBackButtonAppearance = appearance24;
            appearance25.BorderColor = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuDocument.ToolSettings.CenterButtonAppearance = appearance25;
            appearance26.Image = ((object)(resources.GetObject("appearance26.Image")));
            this.radialMenuDocument.ToolSettings.CenterToggleButtonAppearance = appearance26;
            appearance27.BackColor = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuDocument.ToolSettings.DrillDownButtonAppearance = appearance27;
            appearance28.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.radialMenuDocument.ToolSettings.DrillDownButtonHotTrackAppearance = appearance28;
            appearance29.BorderColor2 = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuDocument.ToolSettings.InnerToolAreaHotTrackAppearance = appearance29;
            appearance30.BorderColor = System.Drawing.Color.FromArgb(51, 147, 223);
            appearance30.FontData.Name = "Arial";
            appearance30.FontData.SizeInPoints = 16F;
            appearance30.ForeColor = System.Drawing.Color.FromArgb(51, 147, 223);
            this.radialMenuDocument.ToolSettings.ToolTipAppearance = appearance30;
            this.radialMenuDocument.ToolClick += new System.EventHandler<Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs>(this.radialMenuDocument_ToolClick);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmi_FilterZUGFeRD
            // 
            this.tsmi_FilterZUGFeRD.CheckOnClick = true;
            this.tsmi_FilterZUGFeRD.Name = "tsmi_FilterZUGFeRD";
            this.tsmi_FilterZUGFeRD.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterZUGFeRD.Text = "ZUGFeRD";
            this.tsmi_FilterZUGFeRD.Click += new System.EventHandler(this.tsmi_FilterZUGFeRD_Click);
            // 
            // tsmi_FilterXRechnung
            // 
            this.tsmi_FilterXRechnung.CheckOnClick = true;
            this.tsmi_FilterXRechnung.Name = "tsmi_FilterXRechnung";
            this.tsmi_FilterXRechnung.Size = new System.Drawing.Size(184, 22);
            this.tsmi_FilterXRechnung.Text = "XRechnung";
            this.tsmi_FilterXRechnung.Click += new System.EventHandler(this.tsmi_FilterXRechnung_Click);
            
            // 
            // UAThmbCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UAThmbCtrl";
            this.Size = new System.Drawing.Size(229, 193);
            this.Load += new System.EventHandler(this.UAThmbCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ThmbTree)).EndInit();
            this.cmsTree.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraPrintPreviewControl1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStripCustomFilter.ResumeLayout(false);
            this.toolStripCustomFilter.PerformLayout();
            this.cmsMultiSelect.ResumeLayout(false);
            this.cmsFolderAlone.ResumeLayout(false);
            this.cmsPageAlone.ResumeLayout(false);
            this.cmsDocumentAlone.ResumeLayout(false);
            this.cmsStack.ResumeLayout(false);
            this.cmsFolderAloneReadOnly.ResumeLayout(false);
            this.cmsJOB_WORKING.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radialMenuPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radialMenuDocument)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
