using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using UABase;
using Dralalio.UACommonUD;
using UAUDBaseCtrls;
using Dralalio.Controls;
using System.Collections.Generic;
using common_cs;
using Dralalio;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : common_cs.UVComponent, UACommonUD.IDocumentIDsSelectable, IUAThmbCtrl
    {
        #region Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAThmbCtrl));
            this.ThmbTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.cmsTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_AddMappe = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_AddPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_LeerseitenEntfernen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_EntzerrenSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Entzerren = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_BildSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_DrehenUndSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_DrehenRechtsUndSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Drucken = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_JobSenden = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SepTacking = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_StaplePages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_UnstapleDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SepArchFunk = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_erkennen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_DeleteOcr = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Analyse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_AktiveMappeAnalysieren = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_DmsVorgangErstellen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Archivieren = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SepDocFunk = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_DocStateEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SepTreeFunk = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_RefreshTree = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddMappe = new System.Windows.Forms.ToolStripButton();
            this.tsb_Scannen = new System.Windows.Forms.ToolStripButton();
            this.tsb_Hinzuladen = new System.Windows.Forms.ToolStripSplitButton();
            this.tsb_Monochrom = new System.Windows.Forms.ToolStripMenuItem();
            this.tsb_Grayscals = new System.Windows.Forms.ToolStripMenuItem();
            this.tsb_NoConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.tsbExpandAll = new System.Windows.Forms.ToolStripButton();
            this.tsddb_ThumbSelect = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmi_Without_Thmb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_WhithSmallThumb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_WithBigThumb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Without_Thmb_Without_Tooltip = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTootipZoomFactor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbFilter = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmi_FilterStateRed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterStateYellow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterStateGreen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_FilterLocked = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterExportedFibu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterExportedDMS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterArchived = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterFixiert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_FilterReadOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterNoFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_ShowCustomFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbWatcher = new System.Windows.Forms.ToolStripButton();
            this.tsbdJumpto = new System.Windows.Forms.ToolStripDropDownButton();
            this.tcmiFirstPageSack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLastPageStack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFirstPegeFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLastPageFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFirstPageDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLastPageDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAppendSelectedToPreviousDoc = new System.Windows.Forms.ToolStripButton();
            this.tsbtnStackTransfer = new System.Windows.Forms.ToolStripButton();
            this.ultraPrintPreviewControl1 = new Infragistics.Win.Printing.UltraPrintPreviewControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripCustomFilter = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxCustomFilter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripTextBoxCustomFilter = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonClearCustomFilter = new System.Windows.Forms.ToolStripButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.cmsMultiSelect = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiFoulders = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMerge_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelEptyPages_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectAndSaveAllPages_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Folder_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiValidateXRKosit_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoOCR_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToCategorize_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyze_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoArchive_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Folder_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDmsVorgangErstellen_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsJob_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.TssBeforeWorkFlow_Folder_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_StandardWorkflow_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_KreditorWorkflow_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_workflowMitExternemBenutzer_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWorkflowServer_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUCOrdnerWF_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tssBeforeEMail_Folder_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSendAsEMail_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAs_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsXML_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsUDD2_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKVK_MULTI_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsCSV_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevXML_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsSapCSV_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsKathagoCSV_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWareneingangCSV_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatevRechnungswesenPro_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevConnect_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsGetMyInvoice_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSEPATransfer_Folder_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelEptyPages_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectAndSaveAllPages_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetArchive_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAnhang_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss08_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInserInToNewDocument_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSplitDokument_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiValidateXRKosit_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoOCR_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToCategorize_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyze_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoArchive_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss03_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEditState_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLockDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetUnlockDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss04_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetExportedFibuDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetUnexportedFibuDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss05_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetExportedDmsDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetUnexportedDmsDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss06_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetArchivedDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetUnarchivedDoc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss07_Doc_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDmsVorgangErstellen_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsJob_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Separator_AfterJobMulti = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_StandardWorkflow_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Kreditorworkflow_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_workflowMitExternemBenutzerMulti = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWorkflowServer_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUCOrdnerWF_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Separator_BeforeEMailMulti = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSendAsEMail_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAs_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsXML_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsUDD2_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmikVK_Multi = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsCSV_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevXML_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsSapCSV_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsKathagoCSV_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWareneingangCSV_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatevRechnungswesenPro_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevConnect_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsGetMyInvoice_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSEPATransfer_Doc_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_RechnungsprüfungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectAndSaveAllPages_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Page_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInserInToNewDocument_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAppendSelectedToPreviousDoc_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Page_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDoOCR_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss03_Page_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsEMail_Page_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tss04_Page_Mult = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshTree_Mult = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsFolderAlone = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddNewDoc_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiScann_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAdd_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasStandard_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasMonochrom_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasGrayscale_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasNoConvert_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_zugferd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRename_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelEptyPages_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectAndSaveAllPages_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Folder = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetArchive_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiValidateXRKosit_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoOCR_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToCategorize_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyze_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDataExtraction_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoArchive_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDel_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDelArchived_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDelExportedDMS_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDelExportedFiBu_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetError_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Folder = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiJobServerFunctions_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoOcrJobSrv_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyseJobSrv_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparatorAfterJobServer_Folder = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDmsVorgangErstellen_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsJob_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tssBeforeWF_Folder = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_StandardWorkflow_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_KreditorWorkflow_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_workflowMitExternemBenutzer_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWorkflowServer_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUCOrdnerWF_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tssBeforeEMail_Folder = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSendAsEMail_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAs_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsXML_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsUDD2_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmikVK_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsCSV_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevXml_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsSapCSV_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsKathagoCSV_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWareneingangCSV_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatevRechnungswesenPro_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevConnect_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsGetMyInvoices_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SaveAsPDFPortfolioFolder_Alone = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSEPATransfer_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_Ordner_RP = new System.Windows.Forms.ToolStripMenuItem();
            this.tss03_Folder = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshTree_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPageAlone = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRename_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectPage_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSavePage_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Page = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInserInToNewDocument_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAppendSelectedToPreviousDoc_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Page = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDoOCR_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyzeActiveDoc_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyzeActiveFolder_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tss03_Page = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSpeichernAlsAnhang_page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsEMail_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tss04_Page = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshTree_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsDocumentAlone = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiViewXRechnung_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAddNewDoc_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiScann_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAdd_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasStandard_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasMonochrom_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasGrayscale_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasNoConvert_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRename_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelEptyPages_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectAndSaveAllPages_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tss06_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAnhang_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInserInToNewDocument_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSplitDokument_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiValidateXRKosit_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoOCR_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToCategorize_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyze_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyzeActiveFolder_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoArchive_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tss03_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiJobServerFunctions_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatenextraktionJobSrv_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoArchiveJobSrv_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparatorAfterJobServer_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.zusatzprüfungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rechnungsnrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dublettenSuchenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditState_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWiederVorlage_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowChainDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.tss04_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDmsVorgangErstellen_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsJob_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tssBeforeWF_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_StandardWorkflow_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_KreditorWorkflow_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_workflowMitExternemBenutzer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWorkflowServer_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUCOrdnerWF_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tssBeforeEMail_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSendAsEMail_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAs_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsXML_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsUDD2_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmikVK_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsCSV_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevXml_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsSapCSV_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsKathagoCSV_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWareneingangCSV_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatevRechnungswesenPro_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevConnect_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsGetMyInvoices_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SaveAsPDFPortfolioDoc_Alone = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSEPATransfer_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tss05_Doc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshTree_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHistorie_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties_Doc = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsStack = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddNew_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddNewFolder_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddNewDocument_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiScann_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddPage_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasStandard_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasMonochrom_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasGrayscale_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddasNoConvert_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_LoadFromDir = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddNewFromGetMyInvoice_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPages_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelEmptyPage_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErectAndSaveAllPages_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveRight_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRotateAndSaveLeft_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetPersonenkonto = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetArchive_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tss01_Stack = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDoOCR_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelOcr_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToCategorize_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToAnalyze_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDataExtraction_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoArchive_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelEmptyFoulder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDel_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDelArchived_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDelExportedDMS_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDocsDelExportedFiBu_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tss02_Stack = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_StandardWorkflow_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_KreditorWorkflow_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_workflowMitExternemBenutzer_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWorkflowServer_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUCOrdnerWF_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tssBeforeEMail_Stack = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSendAsEMail_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAs_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsXml_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsUDD2_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmikVK_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsCSV_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsDatevXml_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsSapCSV_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsKathagoCSV_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWareneingangCSV_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatevRechnungswesenPro_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsDatevConnect_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsGetMyInvoices_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SaveAsPDFPortfolio_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSEPATransfer_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_Stack_RP = new System.Windows.Forms.ToolStripMenuItem();
            this.tss03_Stack = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshTree_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties_Stack = new System.Windows.Forms.ToolStripMenuItem();
            this.tss04_Stack = new System.Windows.Forms.ToolStripSeparator();
            this.cmsFolderAloneReadOnly = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmAnfrageAbschliessen = new System.Windows.Forms.ToolStripMenuItem();
            this.tss1_FolderRO = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDoArchive_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrint_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAs_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendAsEMail_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAs_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsXML_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExporAsUDD2_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshTree_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties_FolderRO = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsJOB_WORKING = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiJobAktionCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.radialMenuPage = new Dralalio.Controls.UARadialMenu(this.components);
            this.radialMenuDocument = new Dralalio.Controls.UARadialMenu(this.components);
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_FilterZUGFeRD = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FilterXRechnung = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ThmbTree)).BeginInit();
            this.cmsTree.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraPrintPreviewControl1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStripCustomFilter.SuspendLayout();
            this.cmsMultiSelect.SuspendLayout();
            this.cmsFolderAlone.SuspendLayout();
            this.cmsPageAlone.SuspendLayout();
            this.cmsDocumentAlone.SuspendLayout();
            this.cmsStack.SuspendLayout();
            this.cmsFolderAloneReadOnly.SuspendLayout();
            this.cmsJOB_WORKING.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radialMenuPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radialMenuDocument)).BeginInit();
            this.SuspendLayout();
            // 
            // ThmbTree
            // 
            this.ThmbTree.AllowDrop = true;
            appearance6.BackColor = System.Drawing.Color.White;
            appearance6.BackColor2 = System.Drawing.Color.White;
            this.ThmbTree.Appearance = appearance6;
            this.ThmbTree.ContextMenuStrip = this.cmsTree;
            this.ThmbTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ThmbTree.HideSelection = false;
            this.ThmbTree.Location = new System.Drawing.Point(3, 28);
            this.ThmbTree.Name = "ThmbTree";
            _override1.Multiline = Infragistics.Win.DefaultableBoolean.True;
            _override1.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleExpansion;
            this.ThmbTree.Override = _override1;
            this.ThmbTree.SelectionBehavior = Infragistics.Win.UltraWinTree.SelectionBehavior.FullRowSelect;
            this.ThmbTree.Size = new System.Drawing.Size(323, 163);
            this.ThmbTree.TabIndex = 0;
            this.ThmbTree.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.Standard;
            this.ThmbTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ThmbTree_AfterSelect);
            this.ThmbTree.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this.ThmbTree_BeforeSelect);
            this.ThmbTree.SelectionDragStart += new System.EventHandler(this.ThmbTree_SelectionDragStart);
            this.ThmbTree.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.ThmbTree_MouseEnterElement);
            this.ThmbTree.PressAndHoldGesture += new Infragistics.Win.Touch.PressAndHoldGestureHandler(this.ThmbTree_PressAndHoldGesture);
            this.ThmbTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.ThmbTree_DragDrop);
            this.ThmbTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.ThmbTree_DragEnter);
            this.ThmbTree.DragOver += new System.Windows.Forms.DragEventHandler(this.ThmbTree_DragOver);
            this.ThmbTree.DragLeave += new System.EventHandler(this.ThmbTree_DragLeave);
            this.ThmbTree.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.ThmbTree_QueryContinueDrag);
            this.ThmbTree.DoubleClick += new System.EventHandler(this.ThmbTree_DoubleClick);
            this.ThmbTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ThmbTree_KeyDown);
            this.ThmbTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ThmbTree_MouseDown);
            this.ThmbTree.MouseLeave += new System.EventHandler(this.ThmbTree_MouseLeave);
            this.ThmbTree.MouseHover += new System.EventHandler(this.ThmbTree_MouseHover);
            // 
            // cmsTree
            // 
            this.cmsTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Add,
            this.tsmi_Edit,
            this.tsmi_Delete,
            this.tsmi_LeerseitenEntfernen,
            this.tsmi_EntzerrenSpeichern,
            this.tsmi_Entzerren,
            this.tsmi_BildSpeichern,
            this.tsmi_DrehenUndSpeichern,
            this.tsmi_DrehenRechtsUndSpeichern,
            this.tsmi_Drucken,
            this.tsmi_JobSenden,
            this.tsmi_SepTacking,
            this.tsmi_StaplePages,
            this.tsmi_UnstapleDocs,
            this.tsmi_SepArchFunk,
            this.tsmi_erkennen,
            this.tsmi_DeleteOcr,
            this.tsmi_Analyse,
            this.tsmi_AktiveMappeAnalysieren,
            this.tsmi_DmsVorgangErstellen,
            this.tsmi_Archivieren,
            this.tsmi_SepDocFunk,
            this.tsmi_DocStateEdit,
            this.tsmi_SepTreeFunk,
            this.tsmi_RefreshTree,
            this.tsmi_Properties});
            this.cmsTree.Name = "cmsTree";
            this.cmsTree.ShowImageMargin = false;
            this.cmsTree.Size = new System.Drawing.Size(232, 512);
            this.cmsTree.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTree_Opening);
            // 
            // tsmi_Add
            // 
            this.tsmi_Add.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_AddMappe,
            this.tsmi_AddPage});
            this.tsmi_Add.Name = "tsmi_Add";
            this.tsmi_Add.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Add.Text = "&Einfügen";
            // 
            // tsmi_AddMappe
            // 
            this.tsmi_AddMappe.Name = "tsmi_AddMappe";
            this.tsmi_AddMappe.Size = new System.Drawing.Size(130, 22);
            this.tsmi_AddMappe.Text = "Mappe";
            this.tsmi_AddMappe.Click += new System.EventHandler(this.tsmi_AddMappe_Click);
            // 
            // tsmi_AddPage
            // 
            this.tsmi_AddPage.Name = "tsmi_AddPage";
            this.tsmi_AddPage.Size = new System.Drawing.Size(130, 22);
            this.tsmi_AddPage.Text = "Dokument";
            this.tsmi_AddPage.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmi_Edit
            // 
            this.tsmi_Edit.Name = "tsmi_Edit";
            this.tsmi_Edit.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Edit.Text = "Umbenennen";
            this.tsmi_Edit.Click += new System.EventHandler(this.tsmi_Edit_Click);
            // 
            // tsmi_Delete
            // 
            this.tsmi_Delete.Name = "tsmi_Delete";
            this.tsmi_Delete.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Delete.Text = "Löschen";
            this.tsmi_Delete.Click += new System.EventHandler(this.tsmi_Delete_Click);
            // 
            // tsmi_LeerseitenEntfernen
            // 
            this.tsmi_LeerseitenEntfernen.Name = "tsmi_LeerseitenEntfernen";
            this.tsmi_LeerseitenEntfernen.Size = new System.Drawing.Size(231, 22);
            this.tsmi_LeerseitenEntfernen.Text = "Leerseiten entfernen";
            this.tsmi_LeerseitenEntfernen.Click += new System.EventHandler(this.tsmi_LeerseitenEntfernen_Click);
            // 
            // tsmi_EntzerrenSpeichern
            // 
            this.tsmi_EntzerrenSpeichern.Name = "tsmi_EntzerrenSpeichern";
            this.tsmi_EntzerrenSpeichern.Size = new System.Drawing.Size(231, 22);
            this.tsmi_EntzerrenSpeichern.Text = "Alle aufrichten und speichern";
            this.tsmi_EntzerrenSpeichern.Click += new System.EventHandler(this.tsmi_EntzerrenSpeichern_Click);
            // 
            // tsmi_Entzerren
            // 
            this.tsmi_Entzerren.Name = "tsmi_Entzerren";
            this.tsmi_Entzerren.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Entzerren.Text = "Aufrichten";
            this.tsmi_Entzerren.Click += new System.EventHandler(this.tsmi_Entzerren_Click);
            // 
            // tsmi_BildSpeichern
            // 
            this.tsmi_BildSpeichern.Name = "tsmi_BildSpeichern";
            this.tsmi_BildSpeichern.Size = new System.Drawing.Size(231, 22);
            this.tsmi_BildSpeichern.Text = "Bild speichern";
            this.tsmi_BildSpeichern.Click += new System.EventHandler(this.tsmi_BildSpeichern_Click);
            // 
            // tsmi_DrehenUndSpeichern
            // 
            this.tsmi_DrehenUndSpeichern.Name = "tsmi_DrehenUndSpeichern";
            this.tsmi_DrehenUndSpeichern.Size = new System.Drawing.Size(231, 22);
            this.tsmi_DrehenUndSpeichern.Text = "Rechts drehen und speichern";
            this.tsmi_DrehenUndSpeichern.Click += new System.EventHandler(this.tsmi_DrehenUndSpeichern_Click);
            // 
            // tsmi_DrehenRechtsUndSpeichern
            // 
            this.tsmi_DrehenRechtsUndSpeichern.Name = "tsmi_DrehenRechtsUndSpeichern";
            this.tsmi_DrehenRechtsUndSpeichern.Size = new System.Drawing.Size(231, 22);
            this.tsmi_DrehenRechtsUndSpeichern.Text = "Links drehen und speichern";
            this.tsmi_DrehenRechtsUndSpeichern.Click += new System.EventHandler(this.tsmi_DrehenRechtsUndSpeichern_Click);
            // 
            // tsmi_Drucken
            // 
            this.tsmi_Drucken.Name = "tsmi_Drucken";
            this.tsmi_Drucken.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Drucken.Text = "Drucken...";
            this.tsmi_Drucken.Click += new System.EventHandler(this.tsmi_Drucken_Click);
            // 
            // tsmi_JobSenden
            // 
            this.tsmi_JobSenden.Name = "tsmi_JobSenden";
            this.tsmi_JobSenden.Size = new System.Drawing.Size(231, 22);
            this.tsmi_JobSenden.Text = "Als Job senden";
            this.tsmi_JobSenden.Click += new System.EventHandler(this.tsmi_JobSenden_Click);
            // 
            // tsmi_SepTacking
            // 
            this.tsmi_SepTacking.Name = "tsmi_SepTacking";
            this.tsmi_SepTacking.Size = new System.Drawing.Size(228, 6);
            // 
            // tsmi_StaplePages
            // 
            this.tsmi_StaplePages.Name = "tsmi_StaplePages";
            this.tsmi_StaplePages.Size = new System.Drawing.Size(231, 22);
            this.tsmi_StaplePages.Text = "In neue Heftung zusammenführen";
            this.tsmi_StaplePages.Click += new System.EventHandler(this.tsmi_StaplePages_Click);
            // 
            // tsmi_UnstapleDocs
            // 
            this.tsmi_UnstapleDocs.Name = "tsmi_UnstapleDocs";
            this.tsmi_UnstapleDocs.Size = new System.Drawing.Size(231, 22);
            this.tsmi_UnstapleDocs.Text = "Heftung aufheben";
            this.tsmi_UnstapleDocs.Click += new System.EventHandler(this.tsmi_UnstapleDocs_Click);
            // 
            // tsmi_SepArchFunk
            // 
            this.tsmi_SepArchFunk.Name = "tsmi_SepArchFunk";
            this.tsmi_SepArchFunk.Size = new System.Drawing.Size(228, 6);
            // 
            // tsmi_erkennen
            // 
            this.tsmi_erkennen.Name = "tsmi_erkennen";
            this.tsmi_erkennen.Size = new System.Drawing.Size(231, 22);
            this.tsmi_erkennen.Text = "Texte erkennen";
            this.tsmi_erkennen.Click += new System.EventHandler(this.tsmi_erkennen_Click);
            // 
            // tsmi_DeleteOcr
            // 
            this.tsmi_DeleteOcr.Name = "tsmi_DeleteOcr";
            this.tsmi_DeleteOcr.Size = new System.Drawing.Size(231, 22);
            this.tsmi_DeleteOcr.Text = "Erkannte Texte löschen";
            this.tsmi_DeleteOcr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsmi_DeleteOcr.Click += new System.EventHandler(this.tsmi_DeleteOcr_Click);
            // 
            // tsmi_Analyse
            // 
            this.tsmi_Analyse.Name = "tsmi_Analyse";
            this.tsmi_Analyse.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Analyse.Text = "Analysieren";
            this.tsmi_Analyse.Click += new System.EventHandler(this.tsmi_Analyse_Click);
            // 
            // tsmi_AktiveMappeAnalysieren
            // 
            this.tsmi_AktiveMappeAnalysieren.Name = "tsmi_AktiveMappeAnalysieren";
            this.tsmi_AktiveMappeAnalysieren.Size = new System.Drawing.Size(231, 22);
            this.tsmi_AktiveMappeAnalysieren.Text = "Aktive Mappe analysieren";
            this.tsmi_AktiveMappeAnalysieren.Click += new System.EventHandler(this.tsmi_AktiveMappeAnalysieren_Click);
            // 
            // tsmi_DmsVorgangErstellen
            // 
            this.tsmi_DmsVorgangErstellen.Name = "tsmi_DmsVorgangErstellen";
            this.tsmi_DmsVorgangErstellen.Size = new System.Drawing.Size(231, 22);
            this.tsmi_DmsVorgangErstellen.Text = "&Vorgang erstellen";
            this.tsmi_DmsVorgangErstellen.Click += new System.EventHandler(this.tsmi_SendDms_Click);
            // 
            // tsmi_Archivieren
            // 
            this.tsmi_Archivieren.Name = "tsmi_Archivieren";
            this.tsmi_Archivieren.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Archivieren.Text = "&Archivieren";
            this.tsmi_Archivieren.Click += new System.EventHandler(this.tsmi_Archivieren_Click);
            // 
            // tsmi_SepDocFunk
            // 
            this.tsmi_SepDocFunk.Name = "tsmi_SepDocFunk";
            this.tsmi_SepDocFunk.Size = new System.Drawing.Size(228, 6);
            // 
            // tsmi_DocStateEdit
            // 
            this.tsmi_DocStateEdit.Name = "tsmi_DocStateEdit";
            this.tsmi_DocStateEdit.Size = new System.Drawing.Size(231, 22);
            this.tsmi_DocStateEdit.Text = "Status ändern";
            this.tsmi_DocStateEdit.Click += new System.EventHandler(this.tsmi_DocStateEdit_Click);
            // 
            // tsmi_SepTreeFunk
            // 
            this.tsmi_SepTreeFunk.Name = "tsmi_SepTreeFunk";
            this.tsmi_SepTreeFunk.Size = new System.Drawing.Size(228, 6);
            // 
            // tsmi_RefreshTree
            // 
            this.tsmi_RefreshTree.Name = "tsmi_RefreshTree";
            this.tsmi_RefreshTree.Size = new System.Drawing.Size(231, 22);
            this.tsmi_RefreshTree.Text = "Belegliste &aktualisieren";
            this.tsmi_RefreshTree.ToolTipText = "Belegliste aktualisieren F5";
            this.tsmi_RefreshTree.Click += new System.EventHandler(this.tsmi_RefreshTree_Click);
            // 
            // tsmi_Properties
            // 
            this.tsmi_Properties.Name = "tsmi_Properties";
            this.tsmi_Properties.Size = new System.Drawing.Size(231, 22);
            this.tsmi_Properties.Text = "Eigenschaften";
            this.tsmi_Properties.Click += new System.EventHandler(this.tsmi_Properties_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddMappe,
            this.tsb_Scannen,
            this.tsb_Hinzuladen,
            this.toolStripSeparator1,
            this.tsbCollapseAll,
            this.tsbExpandAll,
            this.tsddb_ThumbSelect,
            this.tsbFilter,
            this.tsbWatcher,
            this.tsbdJumpto,
            this.tsbAppendSelectedToPreviousDoc,
            this.tsbtnStackTransfer});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(329, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAddMappe
            // 
            this.tsbAddMappe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddMappe.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddMappe.Image")));
            this.tsbAddMappe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddMappe.Name = "tsbAddMappe";
            this.tsbAddMappe.Size = new System.Drawing.Size(23, 22);
            this.tsbAddMappe.Text = "Mappe hinzufügen";
            this.tsbAddMappe.Visible = false;
            this.tsbAddMappe.Click += new System.EventHandler(this.tsbAddMappe_Click);
            // 
            // tsb_Scannen
            // 
            this.tsb_Scannen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Scannen.Image = global::Dralalio.Thmb.Properties.Resources.scanner6;
            this.tsb_Scannen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Scannen.Name = "tsb_Scannen";
            this.tsb_Scannen.Size = new System.Drawing.Size(23, 22);
            this.tsb_Scannen.Text = "Scannen";
            this.tsb_Scannen.ToolTipText = "Scannen in neue Mappe";
            this.tsb_Scannen.Click += new System.EventHandler(this.tsb_Scannen_Click);
            // 
            // tsb_Hinzuladen
            // 
            this.tsb_Hinzuladen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Hinzuladen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Monochrom,
            this.tsb_Grayscals,
            this.tsb_NoConvert});
            this.tsb_Hinzuladen.Image = global::Dralalio.Thmb.Properties.Resources.Hinzuladen;
            this.tsb_Hinzuladen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Hinzuladen.Name = "tsb_Hinzuladen";
            this.tsb_Hinzuladen.Size = new System.Drawing.Size(32, 22);
            this.tsb_Hinzuladen.Text = "Dokument hinzuladen";
            this.tsb_Hinzuladen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsb_Hinzuladen.ButtonClick += new System.EventHandler(this.tsb_Hinzuladen_Click);
            this.tsb_Hinzuladen.DropDownOpening += new System.EventHandler(this.tsddb_HinzuladenAls_DropDownOpening);
            // 
            // tsb_Monochrom
            // 
            this.tsb_Monochrom.Name = "tsb_Monochrom";
            this.tsb_Monochrom.Size = new System.Drawing.Size(181, 22);
            this.tsb_Monochrom.Text = "Bitonal";
            this.tsb_Monochrom.Click += new System.EventHandler(this.tsb_Monochrom_Click);
            // 
            // tsb_Grayscals
            // 
            this.tsb_Grayscals.Name = "tsb_Grayscals";
            this.tsb_Grayscals.Size = new System.Drawing.Size(181, 22);
            this.tsb_Grayscals.Text = "Graustufen";
            this.tsb_Grayscals.Click += new System.EventHandler(this.tsb_Grayscals_Click);
            // 
            // tsb_NoConvert
            // 
            this.tsb_NoConvert.Name = "tsb_NoConvert";
            this.tsb_NoConvert.Size = new System.Drawing.Size(181, 22);
            this.tsb_NoConvert.Text = "Keine Konvertierung";
            this.tsb_NoConvert.Click += new System.EventHandler(this.tsb_NoConvert_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbCollapseAll
            // 
            this.tsbCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCollapseAll.Image = global::Dralalio.Thmb.Properties.Resources.CollapseAll;
            this.tsbCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCollapseAll.Name = "tsbCollapseAll";
            this.tsbCollapseAll.Size = new System.Drawing.Size(23, 22);
            this.tsbCollapseAll.Text = "Zusammenklappen";
            this.tsbCollapseAll.Click += new System.EventHandler(this.tsbCollapseAll_Click);
            // 
            // tsbExpandAll
            // 
            this.tsbExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExpandAll.Image = global::Dralalio.Thmb.Properties.Resources.ExpandAll;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }

        #endregion
    }
}
