using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.EntityClient;
using System.Drawing;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using common_cs;
using System.Windows.Resources;
using Dralalio.UACommonUD;
using System.Drawing.Text;
using UAManagement.UAManService;
using System.Xml.Serialization;
using Ionic.Zip;
using WebApiModels;
using System.Net.Http;
using Dralalio.UARestProxyClient;
using System.Xml.Schema;
using static System.Windows.Forms.Control;
using Newtonsoft.Json;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        /// <summary>
        /// Builds the multi-selection page submenu and the single folder, page and document context
        /// menus. Every referenced item must already be constructed, and AddRange order sets menu
        /// order.
        /// </summary>
        private void InitializeComponentPart3()
        {
            this.tsmiPages.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDel_Page_Mult,
                this.tsmiEditPages_Page_Mult,
                this.tss01_Page_Mult,
                this.tsmiInserInToNewDocument_Page_Mult,
                this.tsmiAppendSelectedToPreviousDoc_Page_Mult,
                this.tss02_Page_Mult,
                this.tsmiDoOCR_Page_Mult,
                this.tsmiDelOcr_Page_Mult,
                this.tss03_Page_Mult,
                this.tsmiPrint_Page_Mult,
                this.tsmiSaveAs_Page_Mult,
                this.tsmiSendAs_Page_Mult,
                this.tss04_Page_Mult
            });
            this.tsmiPages.Name = "tsmiPages";
            this.tsmiPages.Size = new System.Drawing.Size(193, 22);
            this.tsmiPages.Text = "Seiten";
            this.tsmiPages.DropDownOpening += new EventHandler(tsmiPages_DropDownOpening);
            this.tsmiPages.EnabledChanged += new EventHandler(tsmiPages_EnabledChanged);
            // 
            // tsmiDel_Page_Mult
            // 
            this.tsmiDel_Page_Mult.Name = "tsmiDel_Page_Mult";
            this.tsmiDel_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiDel_Page_Mult.Text = "Löschen";
            this.tsmiDel_Page_Mult.Click += new EventHandler(tsmiDel_Page_Mult_Click);
            // 
            // tsmiEditPages_Page_Mult
            // 
            this.tsmiEditPages_Page_Mult.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiErectAndSaveAllPages_Page_Mult,
                this.tsmiRotateAndSaveRight_Page_Mult,
                this.tsmiRotateAndSaveLeft_Page_Mult
            });
            this.tsmiEditPages_Page_Mult.Name = "tsmiEditPages_Page_Mult";
            this.tsmiEditPages_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiEditPages_Page_Mult.Text = "Seiten bearbeiten";
            this.tsmiEditPages_Page_Mult.DropDownOpening += new EventHandler(tsmiEditPages_Page_Mult_DropDownOpening);
            this.tsmiEditPages_Page_Mult.EnabledChanged += new EventHandler(tsmiEditPages_Page_Mult_EnabledChanged);
            // 
            // tsmiErectAndSaveAllPages_Page_Mult
            // 
            this.tsmiErectAndSaveAllPages_Page_Mult.Name = "tsmiErectAndSaveAllPages_Page_Mult";
            this.tsmiErectAndSaveAllPages_Page_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectAndSaveAllPages_Page_Mult.Text = "Aufrichten und speichern";
            this.tsmiErectAndSaveAllPages_Page_Mult.Click += new EventHandler(tsmiErectAndSaveAllPages_Page_Mult_Click);
            // 
            // tsmiRotateAndSaveRight_Page_Mult
            // 
            this.tsmiRotateAndSaveRight_Page_Mult.Name = "tsmiRotateAndSaveRight_Page_Mult";
            this.tsmiRotateAndSaveRight_Page_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Page_Mult.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Page_Mult.Click += new EventHandler(tsmiRotateAndSaveRight_Page_Click);
            // 
            // tsmiRotateAndSaveLeft_Page_Mult
            // 
            this.tsmiRotateAndSaveLeft_Page_Mult.Name = "tsmiRotateAndSaveLeft_Page_Mult";
            this.tsmiRotateAndSaveLeft_Page_Mult.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Page_Mult.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Page_Mult.Click += new EventHandler(tsmiRotateAndSaveLeft_Page_Click);
            // 
            // tss01_Page_Mult
            // 
            this.tss01_Page_Mult.Name = "tss01_Page_Mult";
            this.tss01_Page_Mult.Size = new System.Drawing.Size(272, 6);
            // 
            // tsmiInserInToNewDocument_Page_Mult
            // 
            this.tsmiInserInToNewDocument_Page_Mult.Name = "tsmiInserInToNewDocument_Page_Mult";
            this.tsmiInserInToNewDocument_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiInserInToNewDocument_Page_Mult.Text = "In neue Heftung zusammenführen";
            this.tsmiInserInToNewDocument_Page_Mult.Click += new EventHandler(tsmiInserInToNewDocument_Page_Mult_Click);
            // 
            // tsmiAppendSelectedToPreviousDoc_Page_Mult
            // 
            this.tsmiAppendSelectedToPreviousDoc_Page_Mult.Name = "tsmiAppendSelectedToPreviousDoc_Page_Mult";
            this.tsmiAppendSelectedToPreviousDoc_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiAppendSelectedToPreviousDoc_Page_Mult.Text = "An vorhergehende Heftung anhängen";
            this.tsmiAppendSelectedToPreviousDoc_Page_Mult.Click += new EventHandler(tsmiAppendSelectedToPreviousDoc_Page_Mult_Click);
            // 
            // tss02_Page_Mult
            // 
            this.tss02_Page_Mult.Name = "tss02_Page_Mult";
            this.tss02_Page_Mult.Size = new System.Drawing.Size(272, 6);
            // 
            // tsmiDoOCR_Page_Mult
            // 
            this.tsmiDoOCR_Page_Mult.Name = "tsmiDoOCR_Page_Mult";
            this.tsmiDoOCR_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiDoOCR_Page_Mult.Text = "Texte erkennen";
            this.tsmiDoOCR_Page_Mult.Click += new EventHandler(tsmiDoOCR_Page_Mult_Click);
            // 
            // tsmiDelOcr_Page_Mult
            // 
            this.tsmiDelOcr_Page_Mult.Name = "tsmiDelOcr_Page_Mult";
            this.tsmiDelOcr_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiDelOcr_Page_Mult.Text = "Erkannte Texte löschen";
            this.tsmiDelOcr_Page_Mult.Click += new EventHandler(tsmiDelOcr_Page_Mult_Click);
            // 
            // tss03_Page_Mult
            // 
            this.tss03_Page_Mult.Name = "tss03_Page_Mult";
            this.tss03_Page_Mult.Size = new System.Drawing.Size(272, 6);
            this.tss03_Page_Mult.Visible = false;
            // 
            // tsmiPrint_Page_Mult
            // 
            this.tsmiPrint_Page_Mult.Name = "tsmiPrint_Page_Mult";
            this.tsmiPrint_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiPrint_Page_Mult.Text = "Drucken...";
            this.tsmiPrint_Page_Mult.Click += new EventHandler(tsmiPrint_Page_Mult_Click);
            // 
            // tsmiSaveAs_Page_Mult
            // 
            this.tsmiSaveAs_Page_Mult.Name = "tsmiSaveAs_Page_Mult";
            this.tsmiSaveAs_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiSaveAs_Page_Mult.Text = "Speichern unter...";
            this.tsmiSaveAs_Page_Mult.Click += new EventHandler(tsmiSaveAs_Page_Mult_Click);
            // 
            // tsmiSendAs_Page_Mult
            // 
            this.tsmiSendAs_Page_Mult.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiSendAsEMail_Page_Mult });
            this.tsmiSendAs_Page_Mult.Name = "tsmiSendAs_Page_Mult";
            this.tsmiSendAs_Page_Mult.Size = new System.Drawing.Size(275, 22);
            this.tsmiSendAs_Page_Mult.Text = "Senden als";
            this.tsmiSendAs_Page_Mult.EnabledChanged += new EventHandler(tsmiSendAs_Page_Mult_EnabledChanged);
            // 
            // tsmiSendAsEMail_Page_Mult
            //
            this.tsmiSendAsEMail_Page_Mult.Name = "tsmiSendAsEMail_Page_Mult";
            this.tsmiSendAsEMail_Page_Mult.Size = new System.Drawing.Size(117, 22);
            this.tsmiSendAsEMail_Page_Mult.Text = "E-Mail...";
            this.tsmiSendAsEMail_Page_Mult.Click += new EventHandler(tsmiSendAsEMail_Page_Mult_Click);
            // 
            // tss04_Page_Mult
            // 
            this.tss04_Page_Mult.Name = "tss04_Page_Mult";
            this.tss04_Page_Mult.Size = new System.Drawing.Size(272, 6);
            this.tss04_Page_Mult.Visible = false;
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(190, 6);
            // 
            // tsmiSelectAll_Mult
            // 
            this.tsmiSelectAll_Mult.Name = "tsmiSelectAll_Mult";
            this.tsmiSelectAll_Mult.Size = new System.Drawing.Size(193, 22);
            this.tsmiSelectAll_Mult.Text = "Alle markieren";
            this.tsmiSelectAll_Mult.Click += new EventHandler(tsmiSelectAll_Mult_Click);
            //
            // tsmiRefreshTree_Mult
            //
            this.tsmiRefreshTree_Mult.Name = "tsmiRefreshTree_Mult";
            this.tsmiRefreshTree_Mult.Size = new System.Drawing.Size(193, 22);
            this.tsmiRefreshTree_Mult.Text = "Belegliste &aktualisieren";
            this.tsmiRefreshTree_Mult.Click += new EventHandler(tsmi_RefreshTree_Click);
            // 
            // cmsFolderAlone
            // 
            this.cmsFolderAlone.Items.AddRange(new ToolStripItem[]
            {
                this.tsmiAddNewDoc_Folder,
                this.tsmiRename_Folder,
                this.tsmiDel_Folder,
                this.tsmiEditPages_Folder,
                this.tss01_Folder,
                this.tsmiSetArchive_Folder,
                this.toolStripSeparator10,
                this.tsmiValidateXRKosit_Folder,
                this.tsmiDoOCR_Folder,
                this.tsmiDelOcr_Folder,
                this.tsmiToCategorize_Folder,
                this.tsmiToAnalyze_Folder,
                this.tsmiDataExtraction_Folder,
                this.tsmiDoArchive_Folder,
                this.tsmiDocsDel_Folder,
                this.tsmiResetError_Folder,
                this.tss02_Folder,
                this.tsmiJobServerFunctions_Folder,
                this.tsSeparatorAfterJobServer_Folder,
                this.tsmiPrint_Folder,
                this.tsmiSaveAs_Folder,
                this.tsmiSendAs_Folder,
                this.tsmiExportAs_Folder,
                this.tsmi_SaveAsPDFPortfolioFolder_Alone,
                this.tsmiSEPATransfer_Folder,
                this.toolStripSeparator8,
                this.tsmi_Ordner_RP,
                this.tss03_Folder,
                this.tsmiSelectAll_Folder,
                this.tsmiRefreshTree_Folder,
                this.tsmiProperties_Folder
            });
            this.cmsFolderAlone.Name = "cmsFolderAlone";
            this.cmsFolderAlone.Size = new System.Drawing.Size(229, 590);
            this.cmsFolderAlone.Opening += new CancelEventHandler(cmsFolderAlone_Opening);
            // 
            // tsmiAddNewDoc_Folder
            // 
            this.tsmiAddNewDoc_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiScann_Folder,
                this.tsmiAdd_Folder,
                this.tsmi_zugferd
            });
            this.tsmiAddNewDoc_Folder.Name = "tsmiAddNewDoc_Folder";
            this.tsmiAddNewDoc_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiAddNewDoc_Folder.Text = "Dokument";
            this.tsmiAddNewDoc_Folder.EnabledChanged += new EventHandler(tsmiAddNewDoc_Folder_EnabledChanged);
            // 
            // tsmiScann_Folder
            // 
            this.tsmiScann_Folder.Name = "tsmiScann_Folder";
            this.tsmiScann_Folder.Size = new System.Drawing.Size(151, 22);
            this.tsmiScann_Folder.Text = "Scannen...";
            this.tsmiScann_Folder.Click += new EventHandler(tsmiScann_Folder_Click);
            // 
            // tsmiAdd_Folder
            // 
            this.tsmiAdd_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiAddasStandard_Folder,
                this.tsmiAddasMonochrom_Folder,
                this.tsmiAddasGrayscale_Folder,
                this.tsmiAddasNoConvert_Folder
            });
            this.tsmiAdd_Folder.Name = "tsmiAdd_Folder";
            this.tsmiAdd_Folder.Size = new System.Drawing.Size(151, 22);
            this.tsmiAdd_Folder.Text = "Hinzuladen als";
            this.tsmiAdd_Folder.DropDownOpening += new EventHandler(tsmiAdd_Folder_DropDownOpening);
            // 
            // tsmiAddasStandard_Folder
            // 
            this.tsmiAddasStandard_Folder.Name = "tsmiAddasStandard_Folder";
            this.tsmiAddasStandard_Folder.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasStandard_Folder.Text = "Standard (voreingestellte Konvertierung)";
            this.tsmiAddasStandard_Folder.Visible = false;
            this.tsmiAddasStandard_Folder.Click += new EventHandler(tsmiAdd_Click);
            // 
            // tsmiAddasMonochrom_Folder
            // 
            this.tsmiAddasMonochrom_Folder.Name = "tsmiAddasMonochrom_Folder";
            this.tsmiAddasMonochrom_Folder.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasMonochrom_Folder.Text = "Bitonal";
            this.tsmiAddasMonochrom_Folder.Click += new EventHandler(tsmiAddasMonochrom_Folder_Click);
            // 
            // tsmiAddasGrayscale_Folder
            // 
            this.tsmiAddasGrayscale_Folder.Name = "tsmiAddasGrayscale_Folder";
            this.tsmiAddasGrayscale_Folder.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasGrayscale_Folder.Text = "Graustufen";
            this.tsmiAddasGrayscale_Folder.Click += new EventHandler(tsmiAddasGrayscale_Folder_Click);
            // 
            // tsmiAddasNoConvert_Folder
            // 
            this.tsmiAddasNoConvert_Folder.Name = "tsmiAddasNoConvert_Folder";
            this.tsmiAddasNoConvert_Folder.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasNoConvert_Folder.Text = "Keine Konvertierung";
            this.tsmiAddasNoConvert_Folder.Click += new EventHandler(tsmiAddasNoConvert_Folder_Click);
            // 
            // tsmi_zugferd
            // 
            this.tsmi_zugferd.Name = "tsmi_zugferd";
            this.tsmi_zugferd.Size = new System.Drawing.Size(151, 22);
            this.tsmi_zugferd.Text = " ZUGFeRD...";
            this.tsmi_zugferd.Click += new EventHandler(tsmi_zugferd_Click);
            // 
            // tsmiRename_Folder
            // 
            this.tsmiRename_Folder.Name = "tsmiRename_Folder";
            this.tsmiRename_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiRename_Folder.Text = "Umbenennen...";
            this.tsmiRename_Folder.Click += new EventHandler(tsmi_Edit_Click);
            // 
            // tsmiDel_Folder
            // 
            this.tsmiDel_Folder.Name = "tsmiDel_Folder";
            this.tsmiDel_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDel_Folder.Text = "Löschen";
            this.tsmiDel_Folder.Click += new EventHandler(tsmiDel_Folder_Click);
            // 
            // tsmiEditPages_Folder
            // 
            this.tsmiEditPages_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDelEptyPages_Folder,
                this.tsmiErectAndSaveAllPages_Folder,
                this.tsmiRotateAndSaveRight_Folder,
                this.tsmiRotateAndSaveLeft_Folder
            });
            this.tsmiEditPages_Folder.Name = "tsmiEditPages_Folder";
            this.tsmiEditPages_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiEditPages_Folder.Text = "Seiten bearbeiten";
            this.tsmiEditPages_Folder.DropDownOpening += new EventHandler(tsmiEditPages_Folder_DropDownOpening);
            this.tsmiEditPages_Folder.EnabledChanged += new EventHandler(tsmiEditPages_Folder_EnabledChanged);
            // 
            // tsmiDelEptyPages_Folder
            // 
            this.tsmiDelEptyPages_Folder.Name = "tsmiDelEptyPages_Folder";
            this.tsmiDelEptyPages_Folder.Size = new System.Drawing.Size(227, 22);
            this.tsmiDelEptyPages_Folder.Text = "Leerseiten entfernen";
            this.tsmiDelEptyPages_Folder.Click += new EventHandler(tsmiDelEptyPages_Folder_Click);
            // 
            // tsmiErectAndSaveAllPages_Folder
            // 
            this.tsmiErectAndSaveAllPages_Folder.Name = "tsmiErectAndSaveAllPages_Folder";
            this.tsmiErectAndSaveAllPages_Folder.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectAndSaveAllPages_Folder.Text = "Aufrichten und speichern";
            this.tsmiErectAndSaveAllPages_Folder.Click += new EventHandler(tsmiErectAndSaveAllPages_Folder_Click);
            // 
            // tsmiRotateAndSaveRight_Folder
            // 
            this.tsmiRotateAndSaveRight_Folder.Name = "tsmiRotateAndSaveRight_Folder";
            this.tsmiRotateAndSaveRight_Folder.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Folder.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Folder.Click += new EventHandler(tsmiRotateAndSaveRight_Folder_Click);
            // 
            // tsmiRotateAndSaveLeft_Folder
            // 
            this.tsmiRotateAndSaveLeft_Folder.Name = "tsmiRotateAndSaveLeft_Folder";
            this.tsmiRotateAndSaveLeft_Folder.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Folder.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Folder.Click += new EventHandler(tsmiRotateAndSaveLeft_Folder_Click);
            // 
            // tss01_Folder
            // 
            this.tss01_Folder.Name = "tss01_Folder";
            this.tss01_Folder.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiSetArchive_Folder
            // 
            this.tsmiSetArchive_Folder.Name = "tsmiSetArchive_Folder";
            this.tsmiSetArchive_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiSetArchive_Folder.Text = "Archiv setzen ...";
            this.tsmiSetArchive_Folder.Click += new EventHandler(tsmiSetArchive_Folder_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiValidateXRKosit_Folder
            // 
            this.tsmiValidateXRKosit_Folder.Name = "tsmiValidateXRKosit_Folder";
            this.tsmiValidateXRKosit_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiValidateXRKosit_Folder.Text = "Validieren (E-Rechnung)";
            this.tsmiValidateXRKosit_Folder.Click += new EventHandler(tsmiValidateXRKosit_Folder_Click);
            // tsmiDoOCR_Folder
            // 
            this.tsmiDoOCR_Folder.Name = "tsmiDoOCR_Folder";
            this.tsmiDoOCR_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDoOCR_Folder.Text = "Texte erkennen";
            this.tsmiDoOCR_Folder.Click += new EventHandler(tsmiDoOCR_Folder_Mult_Click);
            // 
            // tsmiDelOcr_Folder
            // 
            this.tsmiDelOcr_Folder.Name = "tsmiDelOcr_Folder";
            this.tsmiDelOcr_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDelOcr_Folder.Text = "Erkannte Texte löschen";
            this.tsmiDelOcr_Folder.Click += new EventHandler(tsmiDelOcr_Folder_Click);
            // 
            // tsmiToCategorize_Folder
            // 
            this.tsmiToCategorize_Folder.Name = "tsmiToCategorize_Folder";
            this.tsmiToCategorize_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiToCategorize_Folder.Text = "Klassifizieren";
            this.tsmiToCategorize_Folder.Click += new EventHandler(tsmiToCategorize_Folder_Click);
            // 
            // tsmiToAnalyze_Folder
            // 
            this.tsmiToAnalyze_Folder.Name = "tsmiToAnalyze_Folder";
            this.tsmiToAnalyze_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiToAnalyze_Folder.Text = "Analysieren";
            this.tsmiToAnalyze_Folder.Click += new EventHandler(tsmiToAnalyze_Folder_Click);
            // 
            // tsmiDataExtraction_Folder
            // 
            this.tsmiDataExtraction_Folder.Name = "tsmiDataExtraction_Folder";
            this.tsmiDataExtraction_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDataExtraction_Folder.Text = "Datenextraktion";
            this.tsmiDataExtraction_Folder.Click += new EventHandler(this.tsmiDataExtraction_Folder_Click);
            //
            // tsmiDoArchive_Folder
            //
            this.tsmiDoArchive_Folder.Name = "tsmiDoArchive_Folder";
            this.tsmiDoArchive_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDoArchive_Folder.Text = "Archivieren";
            this.tsmiDoArchive_Folder.Click += new EventHandler(tsmiDoArchive_Folder_Click);
            // 
            // tsmiDocsDel_Folder
            // 
            this.tsmiDocsDel_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDocsDelArchived_Folder,
                this.tsmiDocsDelExportedDMS_Folder,
                this.tsmiDocsDelExportedFiBu_Folder
            });
            this.tsmiDocsDel_Folder.Name = "tsmiDocsDel_Folder";
            this.tsmiDocsDel_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiDocsDel_Folder.Text = "Heftungen löschen ";
            this.tsmiDocsDel_Folder.EnabledChanged += new EventHandler(tsmiDocsDel_Folder_EnabledChanged);
            // 
            // tsmiDocsDelArchived_Folder
            // 
            this.tsmiDocsDelArchived_Folder.Name = "tsmiDocsDelArchived_Folder";
            this.tsmiDocsDelArchived_Folder.Size = new System.Drawing.Size(209, 22);
            this.tsmiDocsDelArchived_Folder.Text = "mit Status Archiviert";
            this.tsmiDocsDelArchived_Folder.Click += new EventHandler(tsmiDocsDelArchived_Folder_Click);
            // 
            // tsmiDocsDelExportedDMS_Folder
            // 
            this.tsmiDocsDelExportedDMS_Folder.Name = "tsmiDocsDelExportedDMS_Folder";
            this.tsmiDocsDelExportedDMS_Folder.Size = new System.Drawing.Size(209, 22);
            this.tsmiDocsDelExportedDMS_Folder.Text = "mit Status Exportiert DMS";
            this.tsmiDocsDelExportedDMS_Folder.Click += new EventHandler(tsmiDocsDelExportedDMS_Folder_Click);
            // 
            // tsmiDocsDelExportedFiBu_Folder
            // 
            this.tsmiDocsDelExportedFiBu_Folder.Name = "tsmiDocsDelExportedFiBu_Folder";
            this.tsmiDocsDelExportedFiBu_Folder.Size = new System.Drawing.Size(209, 22);
            this.tsmiDocsDelExportedFiBu_Folder.Text = "mit Status Exportiert FiBu";
            this.tsmiDocsDelExportedFiBu_Folder.Click += new EventHandler(tsmiDocsDelExportedFiBu_Folder_Click);
            // 
            // tsmiResetError_Folder
            // 
            this.tsmiResetError_Folder.Name = "tsmiResetError_Folder";
            this.tsmiResetError_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiResetError_Folder.Text = "Fehlerstatus zurücksetzen";
            this.tsmiResetError_Folder.Click += new EventHandler(tsmiResetError_Folder_Click);
            // 
            // tss02_Folder
            // 
            this.tss02_Folder.Name = "tss02_Folder";
            this.tss02_Folder.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiJobServerFunctions_Folder
            // 
            this.tsmiJobServerFunctions_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDoOcrJobSrv_Folder,
                this.tsmiToAnalyseJobSrv_Folder
            });
            this.tsmiJobServerFunctions_Folder.Name = "tsmiJobServerFunctions_Folder";
            this.tsmiJobServerFunctions_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiJobServerFunctions_Folder.Text = "JobServer";
            // 
            // tsmiDoOcrJobSrv_Folder
            // 
            this.tsmiDoOcrJobSrv_Folder.Name = "tsmiDoOcrJobSrv_Folder";
            this.tsmiDoOcrJobSrv_Folder.Size = new System.Drawing.Size(153, 22);
            this.tsmiDoOcrJobSrv_Folder.Text = "Texte erkennen";
            this.tsmiDoOcrJobSrv_Folder.Click += new EventHandler(tsmiDoOcrJobSrv_Folder_Click);
            // 
            // tsmiToAnalyseJobSrv_Folder
            // 
            this.tsmiToAnalyseJobSrv_Folder.Name = "tsmiToAnalyseJobSrv_Folder";
            this.tsmiToAnalyseJobSrv_Folder.Size = new System.Drawing.Size(153, 22);
            this.tsmiToAnalyseJobSrv_Folder.Text = "Analysieren";
            this.tsmiToAnalyseJobSrv_Folder.Click += new EventHandler(tsmiToAnalyseJobSrv_Folder_Click);
            // 
            // tsSeparatorAfterJobServer_Folder
            // 
            this.tsSeparatorAfterJobServer_Folder.Name = "tsSeparatorAfterJobServer_Folder";
            this.tsSeparatorAfterJobServer_Folder.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiPrint_Folder
            // 
            this.tsmiPrint_Folder.Name = "tsmiPrint_Folder";
            this.tsmiPrint_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiPrint_Folder.Text = "Drucken...";
            this.tsmiPrint_Folder.Click += new EventHandler(tsmi_Drucken_Click);
            // 
            // tsmiSaveAs_Folder
            // 
            this.tsmiSaveAs_Folder.Name = "tsmiSaveAs_Folder";
            this.tsmiSaveAs_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiSaveAs_Folder.Text = "Speichern unter...";
            this.tsmiSaveAs_Folder.Click += new EventHandler(tsmiSaveAs_Folder_Click);
            // 
            // tsmiSendAs_Folder
            // 
            this.tsmiSendAs_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDmsVorgangErstellen_Folder,
                this.tsmiSendAsJob_Folder,
                this.tssBeforeWF_Folder,
                this.tsmi_StandardWorkflow_Folder,
                this.tsmi_KreditorWorkflow_Folder,
                this.tsmi_workflowMitExternemBenutzer_Folder,
                this.tsmiWorkflowServer_Folder,
        this.tsmiUCOrdnerWF_Folder,
                this.tssBeforeEMail_Folder,
                this.tsmiSendAsEMail_Folder
            });
            this.tsmiSendAs_Folder.Name = "tsmiSendAs_Folder";
            this.tsmiSendAs_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiSendAs_Folder.Text = "Senden als";
            this.tsmiSendAs_Folder.EnabledChanged += new EventHandler(tsmiSendAs_Folder_EnabledChanged);
            // 
            // tsmiDmsVorgangErstellen_Folder
            // 
            this.tsmiDmsVorgangErstellen_Folder.Name = "tsmiDmsVorgangErstellen_Folder";
            this.tsmiDmsVorgangErstellen_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmiDmsVorgangErstellen_Folder.Text = "Vorgang...";
            this.tsmiDmsVorgangErstellen_Folder.Click += new EventHandler(tsmiDmsVorgangErstellen_Folder_Click);
            // 
            // tsmiSendAsJob_Folder
            // 
            this.tsmiSendAsJob_Folder.Name = "tsmiSendAsJob_Folder";
            this.tsmiSendAsJob_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsJob_Folder.Text = "Job...";
            this.tsmiSendAsJob_Folder.Click += new EventHandler(tsmiSendAsJob_Folder_Click);
            // 
            // tssBeforeWF_Folder
            // 
            this.tssBeforeWF_Folder.Name = "tssBeforeWF_Folder";
            this.tssBeforeWF_Folder.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmi_StandardWorkflow_Folder
            // 
            this.tsmi_StandardWorkflow_Folder.Name = "tsmi_StandardWorkflow_Folder";
            this.tsmi_StandardWorkflow_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmi_StandardWorkflow_Folder.Text = "Standardworkflow";
            this.tsmi_StandardWorkflow_Folder.Click += new EventHandler(tsmiStandardWorkflow_Folder_Click);
            // 
            // tsmi_KreditorWorkflow_Folder
            // 
            this.tsmi_KreditorWorkflow_Folder.Name = "tsmi_KreditorWorkflow_Folder";
            this.tsmi_KreditorWorkflow_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmi_KreditorWorkflow_Folder.Text = "kontoabhängiger Workflow";
            this.tsmi_KreditorWorkflow_Folder.Click += new EventHandler(tsmi_KreditorWorkflow_Folder_Click);
            // 
            // tsmi_workflowMitExternemBenutzer_Folder
            // 
            this.tsmi_workflowMitExternemBenutzer_Folder.Name = "tsmi_workflowMitExternemBenutzer_Folder";
            this.tsmi_workflowMitExternemBenutzer_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmi_workflowMitExternemBenutzer_Folder.Text = "Workflow mit externem Benutzer...";
            this.tsmi_workflowMitExternemBenutzer_Folder.Click += new EventHandler(tsmi_workflowMitExternemBenutzer_Folder_Click);
            // 
            // tsmiWorkflowServer_Folder
            // 
            this.tsmiWorkflowServer_Folder.Name = "tsmiWorkflowServer_Folder";
            this.tsmiWorkflowServer_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmiWorkflowServer_Folder.Text = "Workflow...";
            this.tsmiWorkflowServer_Folder.Click += new EventHandler(tsmiWorkflowServer_Folder_Click);
            // 
            // tsmiUCOrdnerWF_Folder
            // 
            this.tsmiUCOrdnerWF_Folder.Name = "tsmiUCOrdnerWF_Folder";
            this.tsmiUCOrdnerWF_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmiUCOrdnerWF_Folder.Text = "ordnerabhängige Workflows";
            this.tsmiUCOrdnerWF_Folder.Click += new EventHandler(tsmiUCOrdnerWF_Folder_Click);
            // 
            // tssBeforeEMail_Folder
            // 
            this.tssBeforeEMail_Folder.Name = "tssBeforeEMail_Folder";
            this.tssBeforeEMail_Folder.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmiSendAsEMail_Folder
            // 
            this.tsmiSendAsEMail_Folder.Name = "tsmiSendAsEMail_Folder";
            this.tsmiSendAsEMail_Folder.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsEMail_Folder.Text = "E-Mail...";
            this.tsmiSendAsEMail_Folder.Click += new EventHandler(tsmiSendAsEMail_Folder_Click);
            // 
            // tsmiExportAs_Folder
            // 
            this.tsmiExportAs_Folder.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiExportAsXML_Folder,
                this.tsmiExporAsUDD2_Folder,
                this.tsmikVK_Folder,
                this.tsmiExportAsCSV_Folder,
                this.tsmiExportAsDatevXml_Folder,
                this.tsmiExportAsSapCSV_Folder,
                this.tsmiExportAsKathagoCSV_Folder,
                this.tsmiWareneingangCSV_Folder,
                this.tsmiDatevRechnungswesenPro_Folder,
                this.tsmiExportAsDatevConnect_Folder,
                this.tsmiExportAsGetMyInvoices_Folder,
            });
            this.tsmiExportAs_Folder.Name = "tsmiExportAs_Folder";
            this.tsmiExportAs_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiExportAs_Folder.Text = "Export";
            this.tsmiExportAs_Folder.EnabledChanged += new EventHandler(tsmiExportAs_Folder_EnabledChanged);
            // 
            // tsmiExportAsXML_Folder
            // 
            this.tsmiExportAsXML_Folder.Name = "tsmiExportAsXML_Folder";
            this.tsmiExportAsXML_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsXML_Folder.Text = "XML";
            this.tsmiExportAsXML_Folder.Click += new EventHandler(tsmiExportAsXML_Folder_Click);
            // 
            // tsmiExporAsUDD2_Folder
            // 
            this.tsmiExporAsUDD2_Folder.Name = "tsmiExporAsUDD2_Folder";
            this.tsmiExporAsUDD2_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExporAsUDD2_Folder.Text = "Austauschdatei";
            this.tsmiExporAsUDD2_Folder.Click += new EventHandler(tsmiExportAsUDD2_Folder_Click);
            // 
            // tsmikVK_Folder
            // 
            this.tsmikVK_Folder.Name = "tsmikVK_Folder";
            this.tsmikVK_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmikVK_Folder.Text = "KVK";
            this.tsmikVK_Folder.Visible = false;
            this.tsmikVK_Folder.Click += new EventHandler(tsmikVK_Folder_Click);
            // 
            // tsmiExportAsCSV_Folder
            // 
            this.tsmiExportAsCSV_Folder.Name = "tsmiExportAsCSV_Folder";
            this.tsmiExportAsCSV_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsCSV_Folder.Text = "CSV";
            this.tsmiExportAsCSV_Folder.Click += new EventHandler(tsmiExportAsCSV_Folder_Click);
            // 
            // tsmiExportAsDatevXml_Folder
            // 
            this.tsmiExportAsDatevXml_Folder.AutoToolTip = true;
            this.tsmiExportAsDatevXml_Folder.Name = "tsmiExportAsDatevXml_Folder";
            this.tsmiExportAsDatevXml_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevXml_Folder.Text = "DATEV Unternehmen online";
            this.tsmiExportAsDatevXml_Folder.ToolTipText = "Früher:   \"DATEV XML online \"";
            this.tsmiExportAsDatevXml_Folder.Click += new EventHandler(tsmiExportAsDatevXml_Folder_Click);
            // 
            // tsmiExportAsSapCSV_Folder
            // 
            this.tsmiExportAsSapCSV_Folder.Name = "tsmiExportAsSapCSV_Folder";
            this.tsmiExportAsSapCSV_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsSapCSV_Folder.Text = "SAP-CSV";
            this.tsmiExportAsSapCSV_Folder.Click += new EventHandler(this.tsmiExportAsSapCSV_Folder_Click_1);
            // 
            // tsmiExportAsKathagoCSV_Folder
            // 
            this.tsmiExportAsKathagoCSV_Folder.Name = "tsmiExportAsKathagoCSV_Folder";
            this.tsmiExportAsKathagoCSV_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsKathagoCSV_Folder.Text = "Karthago-CSV";
            this.tsmiExportAsKathagoCSV_Folder.Click += new EventHandler(tsmiExportAsKathagoCSV_Folder_Click);
            // 
            // tsmiWareneingangCSV_Folder
            // 
            this.tsmiWareneingangCSV_Folder.Name = "tsmiWareneingangCSV_Folder";
            this.tsmiWareneingangCSV_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiWareneingangCSV_Folder.Text = "Wareneingang-CSV";
            this.tsmiWareneingangCSV_Folder.Click += new EventHandler(tsmiWareneingangCSV_Folder_Click);
            // 
            // tsmiDatevRechnungswesenPro_Folder
            // 
            this.tsmiDatevRechnungswesenPro_Folder.Name = "tsmiDatevRechnungswesenPro_Folder";
            this.tsmiDatevRechnungswesenPro_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiDatevRechnungswesenPro_Folder.Text = "DATEV Rechnungswesen pro";
            this.tsmiDatevRechnungswesenPro_Folder.Click += new EventHandler(tsmiDatevRechnungswesenPro_Folder_Click);
            // 
            // tsmiExportAsDatevConnect_Folder
            // 
            this.tsmiExportAsDatevConnect_Folder.Name = "tsmiExportAsDatevConnect_Folder";
            this.tsmiExportAsDatevConnect_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsDatevConnect_Folder.Text = "DATEVconnect";
            this.tsmiExportAsDatevConnect_Folder.Click += new EventHandler(tsmiExportAsDatevConnect_Folder_Click);
            // 
            // tsmiExportAsGetMyInvoices_Folder
            // 
            this.tsmiExportAsGetMyInvoices_Folder.Name = "tsmiExportAsGetMyInvoices_Folder";
            this.tsmiExportAsGetMyInvoices_Folder.Size = new System.Drawing.Size(224, 22);
            this.tsmiExportAsGetMyInvoices_Folder.Text = "GetMyInvoices";
            this.tsmiExportAsGetMyInvoices_Folder.Click += new EventHandler(TsmiExportAsGetMyInvoices_Folder_Click);
            // 
            // tsmi_SaveAsPDFPortfolioFolder_Alone
            // 
            this.tsmi_SaveAsPDFPortfolioFolder_Alone.Name = "tsmi_SaveAsPDFPortfolioFolder_Alone";
            this.tsmi_SaveAsPDFPortfolioFolder_Alone.Size = new System.Drawing.Size(228, 22);
            this.tsmi_SaveAsPDFPortfolioFolder_Alone.Text = "Als PDF-Portfolio speichern...";
            this.tsmi_SaveAsPDFPortfolioFolder_Alone.Click += new EventHandler(tsmi_SaveAsPDFPortfolioFolder_Alone_Click);
            // 
            // tsmiSEPATransfer_Folder
            // 
            this.tsmiSEPATransfer_Folder.Name = "tsmiSEPATransfer_Folder";
            this.tsmiSEPATransfer_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiSEPATransfer_Folder.Text = "SEPA-Transfer";
            this.tsmiSEPATransfer_Folder.Click += new EventHandler(tsmiSEPATransfer_Folder_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmi_Ordner_RP
            //
            this.tsmi_Ordner_RP.Name = "tsmi_Ordner_RP";
            this.tsmi_Ordner_RP.Size = new System.Drawing.Size(228, 22);
            this.tsmi_Ordner_RP.Text = "Rechnungsprüfung...";
            this.tsmi_Ordner_RP.Click += new EventHandler(tsmi_Ordner_RP_Click);
            // 
            // tss03_Folder
            // 
            this.tss03_Folder.Name = "tss03_Folder";
            this.tss03_Folder.Size = new System.Drawing.Size(225, 6);
            // 
            // tsmiSelectAll_Folder
            // 
            this.tsmiSelectAll_Folder.Name = "tsmiSelectAll_Folder";
            this.tsmiSelectAll_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiSelectAll_Folder.Text = "Alle markieren";
            this.tsmiSelectAll_Folder.Click += new EventHandler(tsmiSelectAll_Folder_Click);
            // 
            // tsmiRefreshTree_Folder
            //
            this.tsmiRefreshTree_Folder.Name = "tsmiRefreshTree_Folder";
            this.tsmiRefreshTree_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiRefreshTree_Folder.Text = "Belegliste &aktualisieren";
            this.tsmiRefreshTree_Folder.Click += new EventHandler(tsmi_RefreshTree_Click);
            // 
            // tsmiProperties_Folder
            // 
            this.tsmiProperties_Folder.Name = "tsmiProperties_Folder";
            this.tsmiProperties_Folder.Size = new System.Drawing.Size(228, 22);
            this.tsmiProperties_Folder.Text = "Eigenschaften...";
            this.tsmiProperties_Folder.Click += new EventHandler(tsmi_Properties_Click);
            // 
            // cmsPageAlone
            // 
            this.cmsPageAlone.Items.AddRange(new ToolStripItem[]
            {
                this.tsmiRename_Page,
                this.tsmiDel_Page,
                this.tsmiEditPages_Page,
                this.tss01_Page,
                this.tsmiInserInToNewDocument_Page,
                this.tsmiAppendSelectedToPreviousDoc_Page,
                this.tss02_Page,
                this.tsmiDoOCR_Page,
                this.tsmiDelOcr_Page,
                this.tsmiToAnalyzeActiveDoc_Page,
                this.tsmiToAnalyzeActiveFolder_Page,
                this.tss03_Page,
                this.tsmiPrint_Page,
                this.tsmiSaveAs_Page,
                this.tsmiSpeichernAlsAnhang_page,
                this.tsmiSendAs_Page,
                this.tss04_Page,
                this.tsmiSelectAll_Page,
                this.tsmiRefreshTree_Page,
                this.tsmiProperties_Page
            });
            this.cmsPageAlone.Name = "cmsFolderAlone";
            this.cmsPageAlone.Size = new System.Drawing.Size(295, 380);
            this.cmsPageAlone.Opening += new CancelEventHandler(cmsPageAlone_Opening);
            // 
            // tsmiRename_Page
            // 
            this.tsmiRename_Page.Name = "tsmiRename_Page";
            this.tsmiRename_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiRename_Page.Text = "Umbenennen...";
            this.tsmiRename_Page.Click += new EventHandler(tsmi_Edit_Click);
            // 
            // tsmiDel_Page
            // 
            this.tsmiDel_Page.Name = "tsmiDel_Page";
            this.tsmiDel_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiDel_Page.Text = "Löschen";
            this.tsmiDel_Page.Click += new EventHandler(tsmiDel_Page_Click);
            // 
            // tsmiEditPages_Page
            // 
            this.tsmiEditPages_Page.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiErectPage_Page,
                this.tsmiSavePage_Page,
                this.tsmiRotateAndSaveRight_Page,
                this.tsmiRotateAndSaveLeft_Page
            });
            this.tsmiEditPages_Page.Name = "tsmiEditPages_Page";
            this.tsmiEditPages_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiEditPages_Page.Text = "Seite bearbeiten";
            this.tsmiEditPages_Page.DropDownOpening += new EventHandler(tsmiEditPages_Page_DropDownOpening);
            this.tsmiEditPages_Page.EnabledChanged += new EventHandler(tsmiEditPages_Page_EnabledChanged);
            // 
            // tsmiErectPage_Page
            // 
            this.tsmiErectPage_Page.Name = "tsmiErectPage_Page";
            this.tsmiErectPage_Page.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectPage_Page.Text = "Aufrichten";
            this.tsmiErectPage_Page.Click += new EventHandler(tsmi_Entzerren_Click);
            // 
            // tsmiSavePage_Page
            // 
            this.tsmiSavePage_Page.Name = "tsmiSavePage_Page";
            this.tsmiSavePage_Page.Size = new System.Drawing.Size(227, 22);
            this.tsmiSavePage_Page.Text = "Bild speichern";
            this.tsmiSavePage_Page.Click += new EventHandler(tsmi_BildSpeichern_Click);
            // 
            // tsmiRotateAndSaveRight_Page
            // 
            this.tsmiRotateAndSaveRight_Page.Name = "tsmiRotateAndSaveRight_Page";
            this.tsmiRotateAndSaveRight_Page.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Page.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Page.Click += new EventHandler(tsmiRotateAndSaveRight_Page_Click);
            // 
            // tsmiRotateAndSaveLeft_Page
            // 
            this.tsmiRotateAndSaveLeft_Page.Name = "tsmiRotateAndSaveLeft_Page";
            this.tsmiRotateAndSaveLeft_Page.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Page.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Page.Click += new EventHandler(tsmiRotateAndSaveLeft_Page_Click);
            // 
            // tss01_Page
            // 
            this.tss01_Page.Name = "tss01_Page";
            this.tss01_Page.Size = new System.Drawing.Size(291, 6);
            // 
            // tsmiInserInToNewDocument_Page
            // 
            this.tsmiInserInToNewDocument_Page.Name = "tsmiInserInToNewDocument_Page";
            this.tsmiInserInToNewDocument_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiInserInToNewDocument_Page.Text = "In neue Heftung zusammenführen";
            this.tsmiInserInToNewDocument_Page.Click += new EventHandler(tsmiInserInToNewDocument_Page_Click);
            // 
            // tsmiAppendSelectedToPreviousDoc_Page
            // 
            this.tsmiAppendSelectedToPreviousDoc_Page.Name = "tsmiAppendSelectedToPreviousDoc_Page";
            this.tsmiAppendSelectedToPreviousDoc_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiAppendSelectedToPreviousDoc_Page.Text = "An vorhergehende Heftung anhängen";
            this.tsmiAppendSelectedToPreviousDoc_Page.Click += new EventHandler(tsmiAppendSelectedToPreviousDoc_Page_Click);
            // 
            // tss02_Page
            // 
            this.tss02_Page.Name = "tss02_Page";
            this.tss02_Page.Size = new System.Drawing.Size(291, 6);
            // 
            // tsmiDoOCR_Page
            // 
            this.tsmiDoOCR_Page.Name = "tsmiDoOCR_Page";
            this.tsmiDoOCR_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiDoOCR_Page.Text = "Text erkennen";
            this.tsmiDoOCR_Page.Click += new EventHandler(tsmiDoOCR_Page_Mult_Click);
            // 
            // tsmiDelOcr_Page
            // 
            this.tsmiDelOcr_Page.Name = "tsmiDelOcr_Page";
            this.tsmiDelOcr_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiDelOcr_Page.Text = "Erkannten Text löschen";
            this.tsmiDelOcr_Page.Click += new EventHandler(tsmiDelOcr_Page_Click);
            //
            // tsmiToAnalyzeActiveDoc_Page
            //
            this.tsmiToAnalyzeActiveDoc_Page.Name = "tsmiToAnalyzeActiveDoc_Page";
            this.tsmiToAnalyzeActiveDoc_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiToAnalyzeActiveDoc_Page.Text = "Datenextraktion der zugehörigen Heftung";
            this.tsmiToAnalyzeActiveDoc_Page.Click += new EventHandler(tsmiToAnalyzeActiveDoc_Page_Click);
            //
            // tsmiToAnalyzeActiveFolder_Page
            //
            this.tsmiToAnalyzeActiveFolder_Page.Name = "tsmiToAnalyzeActiveFolder_Page";
            this.tsmiToAnalyzeActiveFolder_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiToAnalyzeActiveFolder_Page.Text = "Aktive Mappe analysieren";
            this.tsmiToAnalyzeActiveFolder_Page.Click += new EventHandler(tsmiToAnalyzeActiveFolder_Page_Click);
            // 
            // tss03_Page
            // 
            this.tss03_Page.Name = "tss03_Page";
            this.tss03_Page.Size = new System.Drawing.Size(291, 6);
            // 
            // tsmiPrint_Page
            // 
            this.tsmiPrint_Page.Name = "tsmiPrint_Page";
            this.tsmiPrint_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiPrint_Page.Text = "Drucken...";
            this.tsmiPrint_Page.Click += new EventHandler(tsmi_Drucken_Click);
            // 
            // tsmiSaveAs_Page
            // 
            this.tsmiSaveAs_Page.Name = "tsmiSaveAs_Page";
            this.tsmiSaveAs_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiSaveAs_Page.Text = "Speichern unter...";
            this.tsmiSaveAs_Page.Click += new EventHandler(tsmiSaveAs_Page_Click);
            // 
            // tsmiSpeichernAlsAnhang_page
            // 
            this.tsmiSpeichernAlsAnhang_page.Name = "tsmiSpeichernAlsAnhang_page";
            this.tsmiSpeichernAlsAnhang_page.Size = new System.Drawing.Size(294, 22);
            this.tsmiSpeichernAlsAnhang_page.Text = "Als Anhang speichern";
            this.tsmiSpeichernAlsAnhang_page.Click += new EventHandler(tsmiSpeichernAlsAnhang_page_Click);
            // 
            // tsmiSendAs_Page
            // 
            this.tsmiSendAs_Page.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiSendAsEMail_Page });
            this.tsmiSendAs_Page.Name = "tsmiSendAs_Page";
            this.tsmiSendAs_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiSendAs_Page.Text = "Senden als";
            this.tsmiSendAs_Page.EnabledChanged += new EventHandler(tsmiSendAs_Page_EnabledChanged);
            // 
            // tsmiSendAsEMail_Page
            //
            this.tsmiSendAsEMail_Page.Name = "tsmiSendAsEMail_Page";
            this.tsmiSendAsEMail_Page.Size = new System.Drawing.Size(117, 22);
            this.tsmiSendAsEMail_Page.Text = "E-Mail...";
            this.tsmiSendAsEMail_Page.Click += new EventHandler(tsmiSendAsEMail_Page_Click);
            // 
            // tss04_Page
            // 
            this.tss04_Page.Name = "tss04_Page";
            this.tss04_Page.Size = new System.Drawing.Size(291, 6);
            // 
            // tsmiSelectAll_Page
            // 
            this.tsmiSelectAll_Page.Name = "tsmiSelectAll_Page";
            this.tsmiSelectAll_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiSelectAll_Page.Text = "Alle markieren";
            this.tsmiSelectAll_Page.Click += new EventHandler(tsmiSelectAll_Page_Click);
            // 
            //  tsmiRefreshTree_Page
            // 
            this.tsmiRefreshTree_Page.Name = "tsmiRefreshTree_Page";
            this.tsmiRefreshTree_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiRefreshTree_Page.Text = "Belegliste &aktualisieren";
            this.tsmiRefreshTree_Page.Click += new EventHandler(tsmi_RefreshTree_Click);
            //
            // tsmiProperties_Page
            // 
            this.tsmiProperties_Page.Name = "tsmiProperties_Page";
            this.tsmiProperties_Page.Size = new System.Drawing.Size(294, 22);
            this.tsmiProperties_Page.Text = "Eigenschaften...";
            this.tsmiProperties_Page.Click += new EventHandler(tsmi_Properties_Click);
            // 
            // cmsDocumentAlone
            // 
            this.cmsDocumentAlone.Items.AddRange(new ToolStripItem[]
            {
                this.tsmiViewXRechnung_Doc,
                this.toolStripSeparator15,
                this.tsmiAddNewDoc_Doc,
                this.tsmiRename_Doc,
                this.tsmiDel_Doc,
                this.tsmiEditPages_Doc,
                this.tss06_Doc,
                this.tsmiAnhang_Doc,
                this.tss01_Doc,
                this.tsmiInserInToNewDocument_Doc,
                this.tsmiSplitDokument_Doc,
                this.tss02_Doc,
                this.tsmiValidateXRKosit_Doc,
                this.tsmiDoOCR_Doc,
                this.tsmiDelOcr_Doc,
                this.tsmiToCategorize_Doc,
                this.tsmiToAnalyze_Doc,
                this.tsmiToAnalyzeActiveFolder_Doc,
                this.tsmiDoArchive_Doc,
                this.tss03_Doc,
                this.tsmiJobServerFunctions_Doc,
                this.tsSeparatorAfterJobServer_Doc,
                this.zusatzprüfungToolStripMenuItem,
                this.tsmiEditState_Doc,
                this.tsmiWiederVorlage_Doc,
                this.tsmiShowChainDocs,
                this.tss04_Doc,
                this.tsmiPrint_Doc,
                this.tsmiSaveAs_Doc,
                this.tsmiSendAs_Doc,
                this.tsmiExportAs_Doc,
                this.tsmi_SaveAsPDFPortfolioDoc_Alone,
                this.tsmiSEPATransfer_Doc,
                this.tss05_Doc,
                this.tsmiSelectAll_Doc,
                this.tsmiRefreshTree_Doc,
                this.tsmiHistorie_Doc,
                this.tsmiProperties_Doc
            });
            this.cmsDocumentAlone.Name = "cmsDocumentAlone";
            this.cmsDocumentAlone.Size = new System.Drawing.Size(257, 712);
            this.cmsDocumentAlone.Closed += new ToolStripDropDownClosedEventHandler(cmsDocumentAlone_Closed);
            this.cmsDocumentAlone.Opening += new CancelEventHandler(cmsDocumentAlone_Opening);
            // 
            // tsmiViewXRechnung_Doc
            // 
            this.tsmiViewXRechnung_Doc.Name = "tsmiViewXRechnung_Doc";
            this.tsmiViewXRechnung_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiViewXRechnung_Doc.Text = "E-Rechnung extern anzeigen…";
            this.tsmiViewXRechnung_Doc.Click += new EventHandler(this.tsmiViewXRechnung_Doc_Click);
            //
            // toolStripSeparator15
            //
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiAddNewDoc_Doc
            // 
            this.tsmiAddNewDoc_Doc.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiScann_Doc,
                this.tsmiAdd_Doc
            });
            this.tsmiAddNewDoc_Doc.Name = "tsmiAddNewDoc_Doc";
            this.tsmiAddNewDoc_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiAddNewDoc_Doc.Text = "Dokument";
            this.tsmiAddNewDoc_Doc.EnabledChanged += new EventHandler(tsmiAddNewDoc_Doc_EnabledChanged);
            // 
            // tsmiScann_Doc
            // 
            this.tsmiScann_Doc.Name = "tsmiScann_Doc";
            this.tsmiScann_Doc.Size = new System.Drawing.Size(151, 22);
            this.tsmiScann_Doc.Text = "Scannen...";
            this.tsmiScann_Doc.Click += new EventHandler(tsmiScann_Doc_Click);
            // 
            // tsmiAdd_Doc
            // 
            this.tsmiAdd_Doc.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiAddasStandard_Doc,
                this.tsmiAddasMonochrom_Doc,
                this.tsmiAddasGrayscale_Doc,
                this.tsmiAddasNoConvert_Doc
            });
            this.tsmiAdd_Doc.Name = "tsmiAdd_Doc";
            this.tsmiAdd_Doc.Size = new System.Drawing.Size(151, 22);
            this.tsmiAdd_Doc.Text = "Hinzuladen als";
            this.tsmiAdd_Doc.DropDownOpening += new EventHandler(tsmiAdd_Doc_DropDownOpening);
            // 
            // tsmiAddasStandard_Doc
            // 
            this.tsmiAddasStandard_Doc.Name = "tsmiAddasStandard_Doc";
            this.tsmiAddasStandard_Doc.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasStandard_Doc.Text = "Standard (voreingestellte Konvertierung)";
            this.tsmiAddasStandard_Doc.Visible = false;
            this.tsmiAddasStandard_Doc.Click += new EventHandler(tsmiAdd_Click);
            // 
            // tsmiAddasMonochrom_Doc
            // 
            this.tsmiAddasMonochrom_Doc.Name = "tsmiAddasMonochrom_Doc";
            this.tsmiAddasMonochrom_Doc.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasMonochrom_Doc.Text = "Bitonal";
            this.tsmiAddasMonochrom_Doc.Click += new EventHandler(tsmiAddasMonochrom_Doc_Click);
            // 
            // tsmiAddasGrayscale_Doc
            // 
            this.tsmiAddasGrayscale_Doc.Name = "tsmiAddasGrayscale_Doc";
            this.tsmiAddasGrayscale_Doc.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasGrayscale_Doc.Text = "Graustufen";
            this.tsmiAddasGrayscale_Doc.Click += new EventHandler(tsmiAddasGrayscale_Doc_Click);
            // 
            // tsmiAddasNoConvert_Doc
            // 
            this.tsmiAddasNoConvert_Doc.Name = "tsmiAddasNoConvert_Doc";
            this.tsmiAddasNoConvert_Doc.Size = new System.Drawing.Size(287, 22);
            this.tsmiAddasNoConvert_Doc.Text = "Keine Konvertierung";
            this.tsmiAddasNoConvert_Doc.Click += new EventHandler(tsmiAddasNoConvert_Doc_Click);
            // 
            // tsmiRename_Doc
            // 
            this.tsmiRename_Doc.Name = "tsmiRename_Doc";
            this.tsmiRename_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiRename_Doc.Text = "Umbenennen...";
            this.tsmiRename_Doc.Click += new EventHandler(tsmi_Edit_Click);
            // 
            // tsmiDel_Doc
            // 
            this.tsmiDel_Doc.Name = "tsmiDel_Doc";
            this.tsmiDel_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiDel_Doc.Text = "Löschen";
            this.tsmiDel_Doc.Click += new EventHandler(tsmiDel_Doc_Click);
            // 
            // tsmiEditPages_Doc
            // 
            this.tsmiEditPages_Doc.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDelEptyPages_Doc,
                this.tsmiErectAndSaveAllPages_Doc,
                this.tsmiRotateAndSaveRight_Doc,
                this.tsmiRotateAndSaveLeft_Doc
            });
            this.tsmiEditPages_Doc.Name = "tsmiEditPages_Doc";
            this.tsmiEditPages_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiEditPages_Doc.Text = "Seiten bearbeiten";
            this.tsmiEditPages_Doc.DropDownOpening += new EventHandler(tsmiEditPages_Doc_DropDownOpening);
            this.tsmiEditPages_Doc.EnabledChanged += new EventHandler(tsmiEditPages_Doc_EnabledChanged);
            // 
            // tsmiDelEptyPages_Doc
            // 
            this.tsmiDelEptyPages_Doc.Name = "tsmiDelEptyPages_Doc";
            this.tsmiDelEptyPages_Doc.Size = new System.Drawing.Size(227, 22);
            this.tsmiDelEptyPages_Doc.Text = "Leerseiten entfernen";
            this.tsmiDelEptyPages_Doc.Click += new EventHandler(tsmiDelEptyPages_Doc_Click);
            // 
            // tsmiErectAndSaveAllPages_Doc
            // 
            this.tsmiErectAndSaveAllPages_Doc.Name = "tsmiErectAndSaveAllPages_Doc";
            this.tsmiErectAndSaveAllPages_Doc.Size = new System.Drawing.Size(227, 22);
            this.tsmiErectAndSaveAllPages_Doc.Text = "Aufrichten und speichern";
            this.tsmiErectAndSaveAllPages_Doc.Click += new EventHandler(tsmiErectAndSaveAllPages_Doc_Click);
            // 
            // tsmiRotateAndSaveRight_Doc
            // 
            this.tsmiRotateAndSaveRight_Doc.Name = "tsmiRotateAndSaveRight_Doc";
            this.tsmiRotateAndSaveRight_Doc.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveRight_Doc.Text = "Rechts drehen und speichern";
            this.tsmiRotateAndSaveRight_Doc.Click += new EventHandler(tsmiRotateAndSaveRight_Doc_Click);
            // 
            // tsmiRotateAndSaveLeft_Doc
            // 
            this.tsmiRotateAndSaveLeft_Doc.Name = "tsmiRotateAndSaveLeft_Doc";
            this.tsmiRotateAndSaveLeft_Doc.Size = new System.Drawing.Size(227, 22);
            this.tsmiRotateAndSaveLeft_Doc.Text = "Links drehen und speichern";
            this.tsmiRotateAndSaveLeft_Doc.Click += new EventHandler(tsmiRotateAndSaveLeft_Doc_Click);
            // 
            // tss06_Doc
            // 
            this.tss06_Doc.Name = "tss06_Doc";
            this.tss06_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiAnhang_Doc
            // 
            this.tsmiAnhang_Doc.Name = "tsmiAnhang_Doc";
            this.tsmiAnhang_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiAnhang_Doc.Text = "Anhang...";
            this.tsmiAnhang_Doc.Click += new EventHandler(tsmiAnhang_Doc_Click);
            // 
            // tss01_Doc
            // 
            this.tss01_Doc.Name = "tss01_Doc";
            this.tss01_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiInserInToNewDocument_Doc
            // 
            this.tsmiInserInToNewDocument_Doc.Name = "tsmiInserInToNewDocument_Doc";
            this.tsmiInserInToNewDocument_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiInserInToNewDocument_Doc.Text = "In neue Heftung zusammenführen";
            this.tsmiInserInToNewDocument_Doc.Visible = false;
            this.tsmiInserInToNewDocument_Doc.Click += new EventHandler(tsmiInserInToNewDocument_Doc_Click);
            // 
            // tsmiSplitDokument_Doc
            // 
            this.tsmiSplitDokument_Doc.Name = "tsmiSplitDokument_Doc";
            this.tsmiSplitDokument_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiSplitDokument_Doc.Text = "Heftung aufheben";
            this.tsmiSplitDokument_Doc.Click += new EventHandler(tsmi_UnstapleDocs_Click);
            // 
            // tss02_Doc
            // 
            this.tss02_Doc.Name = "tss02_Doc";
            this.tss02_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiValidateXRKosit_Doc
            // 
            this.tsmiValidateXRKosit_Doc.Name = "tsmiValidateXRKosit_Doc";
            this.tsmiValidateXRKosit_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiValidateXRKosit_Doc.Text = "Validieren (E-Rechnung)";
            this.tsmiValidateXRKosit_Doc.Click += new EventHandler(tsmiValidateXRKosit_Doc_Click);
            // tsmiDoOCR_Doc
            // 
            this.tsmiDoOCR_Doc.Name = "tsmiDoOCR_Doc";
            this.tsmiDoOCR_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiDoOCR_Doc.Text = "Texte erkennen";
            this.tsmiDoOCR_Doc.Click += new EventHandler(tsmiDoOCR_Doc_Mult_Click);
            // 
            // tsmiDelOcr_Doc
            // 
            this.tsmiDelOcr_Doc.Name = "tsmiDelOcr_Doc";
            this.tsmiDelOcr_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiDelOcr_Doc.Text = "Erkannte Texte löschen";
            this.tsmiDelOcr_Doc.Click += new EventHandler(tsmiDelOcr_Doc_Click);
            // 
            // tsmiToCategorize_Doc
            // 
            this.tsmiToCategorize_Doc.Name = "tsmiToCategorize_Doc";
            this.tsmiToCategorize_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiToCategorize_Doc.Text = "Klassifizieren";
            this.tsmiToCategorize_Doc.Click += new EventHandler(tsmiToCategorize_Doc_Click);
            // 
            // tsmiToAnalyze_Doc
            // 
            this.tsmiToAnalyze_Doc.Name = "tsmiToAnalyze_Doc";
            this.tsmiToAnalyze_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiToAnalyze_Doc.Text = "Datenextraktion";
            this.tsmiToAnalyze_Doc.Click += new EventHandler(tsmiToAnalyze_Doc_Click);
            // 
            // tsmiToAnalyzeActiveFolder_Doc
            // 
            this.tsmiToAnalyzeActiveFolder_Doc.Name = "tsmiToAnalyzeActiveFolder_Doc";
            this.tsmiToAnalyzeActiveFolder_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiToAnalyzeActiveFolder_Doc.Text = "Aktive Mappe analysieren";
            this.tsmiToAnalyzeActiveFolder_Doc.Click += new EventHandler(tsmiToAnalyzeActiveFolder_Doc_Click);
            // 
            // tsmiDoArchive_Doc
            // 
            this.tsmiDoArchive_Doc.Name = "tsmiDoArchive_Doc";
            this.tsmiDoArchive_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiDoArchive_Doc.Text = "Archivieren";
            this.tsmiDoArchive_Doc.Click += new EventHandler(tsmiDoArchive_Doc_Click);
            // 
            // tss03_Doc
            // 
            this.tss03_Doc.Name = "tss03_Doc";
            this.tss03_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiJobServerFunctions_Doc
            // 
            this.tsmiJobServerFunctions_Doc.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDatenextraktionJobSrv_Doc,
                this.tsmiDoArchiveJobSrv_Doc
            });
            this.tsmiJobServerFunctions_Doc.Name = "tsmiJobServerFunctions_Doc";
            this.tsmiJobServerFunctions_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiJobServerFunctions_Doc.Text = "JobServer";
            // 
            // tsmiDatenextraktionJobSrv_Doc
            // 
            this.tsmiDatenextraktionJobSrv_Doc.Name = "tsmiDatenextraktionJobSrv_Doc";
            this.tsmiDatenextraktionJobSrv_Doc.Size = new System.Drawing.Size(179, 22);
            this.tsmiDatenextraktionJobSrv_Doc.Text = "Datenextraktion";
            this.tsmiDatenextraktionJobSrv_Doc.Click += new EventHandler(tsmiDatenextraktionJobSrv_Doc_Click);
            // 
            // tsmiDoArchiveJobSrv_Doc
            // 
            this.tsmiDoArchiveJobSrv_Doc.Name = "tsmiDoArchiveJobSrv_Doc";
            this.tsmiDoArchiveJobSrv_Doc.Size = new System.Drawing.Size(179, 22);
            this.tsmiDoArchiveJobSrv_Doc.Text = "Internes Archivieren";
            this.tsmiDoArchiveJobSrv_Doc.Click += new EventHandler(tsmiDoArchiveJobSrv_Doc_Click);
            // 
            // tsSeparatorAfterJobServer_Doc
            // 
            this.tsSeparatorAfterJobServer_Doc.Name = "tsSeparatorAfterJobServer_Doc";
            this.tsSeparatorAfterJobServer_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // zusatzprüfungToolStripMenuItem
            // 
            this.zusatzprüfungToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.rechnungsnrToolStripMenuItem,
                this.dublettenSuchenToolStripMenuItem
            });
            this.zusatzprüfungToolStripMenuItem.Name = "zusatzprüfungToolStripMenuItem";
            this.zusatzprüfungToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.zusatzprüfungToolStripMenuItem.Text = "Zusatzprüfung";
            // 
            // rechnungsnrToolStripMenuItem
            // 
            this.rechnungsnrToolStripMenuItem.Name = "rechnungsnrToolStripMenuItem";
            this.rechnungsnrToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.rechnungsnrToolStripMenuItem.Text = "Rechnungsnr.";
            this.rechnungsnrToolStripMenuItem.Click += new EventHandler(this.rechnungsnrToolStripMenuItem_Click);
            // 
            // dublettenSuchenToolStripMenuItem
            // 
            this.dublettenSuchenToolStripMenuItem.Name = "dublettenSuchenToolStripMenuItem";
            this.dublettenSuchenToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.dublettenSuchenToolStripMenuItem.Text = "Dubletten suchen";
            this.dublettenSuchenToolStripMenuItem.Click += new EventHandler(this.dublettenSuchenToolStripMenuItem_Click);
            // 
            // tsmiEditState_Doc
            // 
            this.tsmiEditState_Doc.Name = "tsmiEditState_Doc";
            this.tsmiEditState_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiEditState_Doc.Text = "Status ändern...";
            this.tsmiEditState_Doc.Click += new EventHandler(tsmi_DocStateEdit_Click);
            // 
            // tsmiWiederVorlage_Doc
            // 
            this.tsmiWiederVorlage_Doc.Name = "tsmiWiederVorlage_Doc";
            this.tsmiWiederVorlage_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiWiederVorlage_Doc.Text = "Wiedervorlage...";
            this.tsmiWiederVorlage_Doc.Click += new EventHandler(tsmiWiederVorlage_Doc_Click);
            // 
            // tsmiShowChainDocs
            //
            this.tsmiShowChainDocs.Name = "tsmiShowChainDocs";
            this.tsmiShowChainDocs.Size = new System.Drawing.Size(256, 22);
            this.tsmiShowChainDocs.Text = "Verlinkte Dokumente...";
            this.tsmiShowChainDocs.Click += new EventHandler(TsmiShowChainDocs_Click);
            //
            // tss04_Doc
            // 
            this.tss04_Doc.Name = "tss04_Doc";
            this.tss04_Doc.Size = new System.Drawing.Size(253, 6);
            // 
            // tsmiPrint_Doc
            // 
            this.tsmiPrint_Doc.Name = "tsmiPrint_Doc";
            this.tsmiPrint_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiPrint_Doc.Text = "Drucken...";
            this.tsmiPrint_Doc.Click += new EventHandler(tsmi_Drucken_Click);
            // 
            // tsmiSaveAs_Doc
            // 
            this.tsmiSaveAs_Doc.Name = "tsmiSaveAs_Doc";
            this.tsmiSaveAs_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiSaveAs_Doc.Text = "Speichern unter...";
            this.tsmiSaveAs_Doc.Click += new EventHandler(tsmiSaveAs_Doc_Click);
            // 
            // tsmiSendAs_Doc
            // 
            this.tsmiSendAs_Doc.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.tsmiDmsVorgangErstellen_Doc,
                this.tsmiSendAsJob_Doc,
                this.tssBeforeWF_Doc,
                this.tsmi_StandardWorkflow_Doc,
                this.tsmi_KreditorWorkflow_Doc,
                this.tsmi_workflowMitExternemBenutzer,
                this.tsmiWorkflowServer_Doc,
        this.tsmiUCOrdnerWF_Doc,
                this.tssBeforeEMail_Doc,
                this.tsmiSendAsEMail_Doc
            });
            this.tsmiSendAs_Doc.Name = "tsmiSendAs_Doc";
            this.tsmiSendAs_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiSendAs_Doc.Text = "Senden als";
            this.tsmiSendAs_Doc.DropDownOpening += new EventHandler(tsmiSendAs_Doc_DropDownOpening);
            this.tsmiSendAs_Doc.EnabledChanged += new EventHandler(tsmiSendAs_Doc_EnabledChanged);
            // 
            // tsmiDmsVorgangErstellen_Doc
            // 
            this.tsmiDmsVorgangErstellen_Doc.Name = "tsmiDmsVorgangErstellen_Doc";
            this.tsmiDmsVorgangErstellen_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmiDmsVorgangErstellen_Doc.Text = "Vorgang...";
            this.tsmiDmsVorgangErstellen_Doc.Click += new EventHandler(tsmiDmsVorgangErstellen_Doc_Click);
            // 
            // tsmiSendAsJob_Doc
            // 
            this.tsmiSendAsJob_Doc.Name = "tsmiSendAsJob_Doc";
            this.tsmiSendAsJob_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsJob_Doc.Text = "Job...";
            this.tsmiSendAsJob_Doc.Click += new EventHandler(tsmiSendAsJob_Doc_Click);

            // 
            // tssBeforeWF_Doc
            // 
            this.tssBeforeWF_Doc.Name = "tssBeforeWF_Doc";
            this.tssBeforeWF_Doc.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmi_StandardWorkflow_Doc
            // 
            this.tsmi_StandardWorkflow_Doc.Name = "tsmi_StandardWorkflow_Doc";
            this.tsmi_StandardWorkflow_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmi_StandardWorkflow_Doc.Text = "Standardworkflow";
            this.tsmi_StandardWorkflow_Doc.Click += new EventHandler(tsmi_StandardWorkflow_DocClick);
            // 
            // tsmi_KreditorWorkflow_Doc
            // 
            this.tsmi_KreditorWorkflow_Doc.Name = "tsmi_KreditorWorkflow_Doc";
            this.tsmi_KreditorWorkflow_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmi_KreditorWorkflow_Doc.Text = "kontoabhängiger Workflow";
            this.tsmi_KreditorWorkflow_Doc.Click += new EventHandler(tsmi_KreditorWorkflow_Doc_Click);
            // 
            // tsmi_workflowMitExternemBenutzer
            // 
            this.tsmi_workflowMitExternemBenutzer.Name = "tsmi_workflowMitExternemBenutzer";
            this.tsmi_workflowMitExternemBenutzer.Size = new System.Drawing.Size(257, 22);
            this.tsmi_workflowMitExternemBenutzer.Text = "Workflow mit externem Benutzer...";
            this.tsmi_workflowMitExternemBenutzer.Click += new EventHandler(tsmi_workflowMitExternemBenutzer_Doc_Click);
            // 
            // tsmiWorkflowServer_Doc
            // 
            this.tsmiWorkflowServer_Doc.Name = "tsmiWorkflowServer_Doc";
            this.tsmiWorkflowServer_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmiWorkflowServer_Doc.Text = "Workflow...";
            this.tsmiWorkflowServer_Doc.DropDownOpening += new EventHandler(tsmiWorkflowServer_Doc_DropDownOpening);
            this.tsmiWorkflowServer_Doc.Click += new EventHandler(tsmiWorkflowServer_Doc_Click);
            // 
            // tsmiUCOrdnerWF_Doc
            // 
            this.tsmiUCOrdnerWF_Doc.Name = "tsmiUCOrdnerWF_Doc";
            this.tsmiUCOrdnerWF_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmiUCOrdnerWF_Doc.Text = "ordnerabhängiger Workflow";
            this.tsmiUCOrdnerWF_Doc.Click += new EventHandler(this.tsmiUCOrdnerWF_Doc_Click);
            // 
            // tssBeforeEMail_Doc
            // 
            this.tssBeforeEMail_Doc.Name = "tssBeforeEMail_Doc";
            this.tssBeforeEMail_Doc.Size = new System.Drawing.Size(254, 6);
            // 
            // tsmiSendAsEMail_Doc
            // 
            this.tsmiSendAsEMail_Doc.Name = "tsmiSendAsEMail_Doc";
            this.tsmiSendAsEMail_Doc.Size = new System.Drawing.Size(257, 22);
            this.tsmiSendAsEMail_Doc.Text = "E-Mail...";
            this.tsmiSendAsEMail_Doc.Click += new EventHandler(tsmiSendAsEMail_Doc_Click);
            //
            // tsmiExportAs_Doc
            //
            this.tsmiExportAs_Doc.DropDownItems.AddRange(new ToolStripItem[]
            {
                    this.tsmiExportAsXML_Doc,
                    this.tsmiExporAsUDD2_Doc,
                    this.tsmikVK_Doc,
                    this.tsmiExportAsCSV_Doc,
                    this.tsmiExportAsDatevXml_Doc,
                    this.tsmiExportAsSapCSV_Doc,
                    this.tsmiExportAsKathagoCSV_Doc,
                    this.tsmiWareneingangCSV_Doc,
                    this.tsmiDatevRechnungswesenPro_Doc,
                    this.tsmiExportAsDatevConnect_Doc,
                    this.tsmiExportAsGetMyInvoices_Doc,
            });
            this.tsmiExportAs_Doc.Name = "tsmiExportAs_Doc";
            this.tsmiExportAs_Doc.Size = new System.Drawing.Size(256, 22);
            this.tsmiExportAs_Doc.Text = "Export";
            this.tsmiExportAs_Doc.EnabledChanged += new EventHandler(tsmiExportAs_Doc_EnabledChanged);
        }
    }
}
