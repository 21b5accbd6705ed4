/*
 * Decides which entries of the thumbnail control's three context menus a user may see: the
 * single-document menu, the single-page menu and the multi-selection menu. The decision uses user
 * rights, system and MandantContext settings, the module and the current stack type; buildTree
 * then reloads filters and rebuilds the thumbnail tree. Each visibility method casts the shared
 * Context to BaseModulContext, reads the _stapel field and hides entries through
 * RemooveToolStripItem, which only sets Visible to false. Since hiding twice changes nothing, an
 * entry may be hit by several independent rules, and the order matters only where an entry is
 * shown again.
 */
using System;
using System.Windows.Forms;
using common_cs;
using common_cs.GUIControls;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement.Capture;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        /// <summary>
        /// Hides entries of cmsDocumentAlone in a series of independent checks: rights first, then
        /// workflow and job settings, then module-specific export and workflow rules, and last the
        /// stack-type rules. Apart from the KoSIT validation entry it never sets Visible to true,
        /// so it can only narrow what is visible. Context must be a BaseModulContext, or the cast
        /// throws. _stapel must be set, because its StackType is read on every path. bErechnung is
        /// handled like an XR stack.
        /// </summary>
        private void SetContextMenuStripVisibilityByModul_cmsDocumentAlone(UniarchModul uaModul, bool bErechnung = false)
        {
            BaseModulContext context = (BaseModulContext)Context;

            // Without export rights every save and export entry goes, including the PDF portfolio
            // one; module rules further down may hide some of these again, which has no further
            // effect.
            if (!context.UserContext.Data.CanExport)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAs_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsCSV_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsSapCSV_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiSaveAs_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmi_SaveAsPDFPortfolioDoc_Alone);
            }
            if (!context.UserContext.Data.CanPrint)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiPrint_Doc);
            }
            if (!context.SystemContext.Data.WorkflowWithExternUser)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmi_workflowMitExternemBenutzer);
            }
            // && binds tighter than ||, so the standard-workflow entry goes when the context
            // module is UD without a UD standard workflow, or UC without a UC one. Any other
            // module keeps it here. This test reads context.Modul, not the uaModul argument.
            if (context.Modul == UniarchModul.UD && context.SystemContext.Data.StdWorkflowUD is null
                || context.Modul == UniarchModul.UC && context.SystemContext.Data.StdWorkflowUC is null)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmi_StandardWorkflow_Doc);
            }

            // Both flags start false, so for a module that is neither UC nor UD the archive-job
            // and data-extraction-job entries are always hidden below.
            bool bArchiveJob = false;
            bool bDataExtractionJob = false;
            if (Modul == UniarchModul.UC)
            {
                bArchiveJob = !string.IsNullOrEmpty(context.SystemContext.Data.THUMB_JobName_Archiving_UC);
                bDataExtractionJob = !string.IsNullOrEmpty(context.SystemContext.Data.THUMB_JobName_Datenextraktion_UC);
                // For UC the data-extraction entry ends hidden either way: here when a UC job name
                // is set, and at the !bDataExtractionJob test when it is not. Only in UD does a
                // configured job name keep it.
                if (bDataExtractionJob)
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmiDatenextraktionJobSrv_Doc);
                }
            }
            if (Modul == UniarchModul.UD)
            {
                bArchiveJob = !string.IsNullOrEmpty(context.SystemContext.Data.THUMB_JobName_Archiving_UD);
                bDataExtractionJob = !string.IsNullOrEmpty(context.SystemContext.Data.THUMB_JobName_Datenextraktion_UD);
            }
            // Example: UD with an archiving job name set and an empty extraction job name gives
            // bArchiveJob true and bDataExtractionJob false, so the archive-job entry stays and
            // the data-extraction entry is hidden.
            if (!bArchiveJob)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiDoArchiveJobSrv_Doc);
            }
            if (!bDataExtractionJob)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiDatenextraktionJobSrv_Doc);
            }

            // bArchiveIntern stays false unless uaModul is UC or UD; that later decides the
            // Wiedervorlage entry.
            bool bWFSrvAccessible = context.SystemContext.Data.WFSrvAccessible;
            bool bArchiveIntern = false;
            // UC drops duplicate search, UDD2 export, creditor workflow and the additional check.
            // It also drops every accounting export except the generic export entry, whatever Fibu
            // is set to.
            if (uaModul == UniarchModul.UC)
            {
                RemooveToolStripItem(cmsDocumentAlone, dublettenSuchenToolStripMenuItem);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExporAsUDD2_Doc);
                bArchiveIntern = context.SystemContext.Data.ArchiveInternUC;
                RemooveToolStripItem(cmsDocumentAlone, tsmi_KreditorWorkflow_Doc);
                RemooveToolStripItem(cmsDocumentAlone, zusatzprüfungToolStripMenuItem);
                // Exactly one of analyze and goods-receipt CSV is hidden here: delivery-note
                // stacks lose analyze, and every other UC stack loses the goods-receipt CSV.
                if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.LIEFERSCHEIN)
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmiToAnalyze_Doc);
                }
                else
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmiWareneingangCSV_Doc);
                }
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsCSV_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsSapCSV_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsKathagoCSV_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiDatevRechnungswesenPro_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsDatevConnect_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsDatevXml_Doc);
                // Without a reachable workflow server the UC workflow group and the separator
                // before e-mail go; UD applies the same rule further down, combined with the
                // Show_SendWF flags.
                if (!bWFSrvAccessible)
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmi_StandardWorkflow_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmi_KreditorWorkflow_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmi_workflowMitExternemBenutzer);
                    RemooveToolStripItem(cmsDocumentAlone, tsmiWorkflowServer_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmiUCOrdnerWF_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tssBeforeEMail_Doc);
                }
                RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsGetMyInvoices_Doc);
            }
            // The UC folder-workflow entry survives only when uaModul is UC and the workflow
            // server is accessible.
            if (uaModul != UniarchModul.UC || !bWFSrvAccessible)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiUCOrdnerWF_Doc);
            }
            // The entry stays only for UC stacks of type KVK08 or KVK14. && binds tighter than
            // ||, so the condition reads as not UC, or neither of those two stack types.
            if (uaModul != UniarchModul.UC
                || _stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK08 && _stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK14)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmikVK_Doc);
            }
            // UD never shows the goods-receipt CSV or the categorize entry; the export entries
            // then depend on _iSBAOption and the accounting system.
            if (uaModul == UniarchModul.UD)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiWareneingangCSV_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiToCategorize_Doc);
                // When _iSBAOption is 1 the export and edit-state entries and separator tss04_Doc
                // are hidden, and the Fibu rules in the else branch are skipped entirely.
                if (_iSBAOption == 1)
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmiExportAs_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmiEditState_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tss04_Doc);
                }
                else
                {
                    // Example: Fibu is KeineFibu, so the generic export entry goes here. Because
                    // that is not DATEV, the next block also hides DATEV XML, SAP, Kathago,
                    // Connect and Rechnungswesen Pro. The CSV entry stays, since only Sonstige
                    // removes it.
                    if (context.SystemContext.Data.Fibu == FIBU.KeineFibu)
                    {
                        RemooveToolStripItem(cmsDocumentAlone, tsmiExportAs_Doc);
                    }
                    if (context.SystemContext.Data.Fibu != FIBU.DATEV)
                    {
                        RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsDatevXml_Doc);
                        RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsSapCSV_Doc);
                        RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsKathagoCSV_Doc);
                        RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsDatevConnect_Doc);
                        RemooveToolStripItem(cmsDocumentAlone, tsmiDatevRechnungswesenPro_Doc);
                        if (context.SystemContext.Data.Fibu == FIBU.Sonstige)
                        {
                            RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsCSV_Doc);
                        }
                    }
                    else if (!context.SystemContext.Data.DATEV_CONNECT_ISACTIVE
                        || string.IsNullOrEmpty(context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS)
                        || !(context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS != ""))
                    {
                        // Reached for DATEV when DATEV Connect is inactive or has no address: only
                        // the Connect entry is hidden, and Rechnungswesen Pro stays visible.
                        RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsDatevConnect_Doc);
                    }
                    else
                    {
                        // DATEV with Connect active and an address set hides Rechnungswesen Pro,
                        // and Connect stays only when DTVBD_EXP_CONNECT is set. Example: active,
                        // address present, DTVBD_EXP_CONNECT false hides both, leaving DATEV XML,
                        // SAP CSV and Kathago CSV.
                        RemooveToolStripItem(cmsDocumentAlone, tsmiDatevRechnungswesenPro_Doc);
                        if (!Context.MandantContext.Data.DTVBD_EXP_CONNECT)
                        {
                            RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsDatevConnect_Doc);
                        }
                    }
                }
                // For UD the internal-archive flag is read from ArchiveIntern, while UC uses
                // ArchiveInternUC.
                bArchiveIntern = context.SystemContext.Data.ArchiveIntern;
                // The send-to-workflow entries need both a reachable workflow server and at least
                // one of the two show flags; if either is missing, the whole workflow group and
                // its separator are hidden.
                bool bShowSendWF = context.SystemContext.Data.AlwaysShow_SendWF || context.SystemContext.Data.Show_SendWF;
                if (!bWFSrvAccessible || !bShowSendWF)
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmiWorkflowServer_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmi_StandardWorkflow_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmi_KreditorWorkflow_Doc);
                    RemooveToolStripItem(cmsDocumentAlone, tsmi_workflowMitExternemBenutzer);
                    RemooveToolStripItem(cmsDocumentAlone, tssBeforeEMail_Doc);
                }
                // The GetMyInvoices entry needs an API key in MandantContext; null and empty keys
                // are treated alike.
                if (string.IsNullOrEmpty(Context.MandantContext.Data.GMI_API_KEY))
                {
                    RemooveToolStripItem(cmsDocumentAlone, tsmiExportAsGetMyInvoices_Doc);
                }
            }
            // Wiedervorlage needs the module's internal-archive flag and the system permission;
            // for modules other than UC and UD bArchiveIntern is false, so the entry is always
            // hidden.
            if (!bArchiveIntern || !context.SystemContext.Data.Allow_Wiedervorlage)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiWiederVorlage_Doc);
            }
            // Without job server access the send-as-job entry, the job server submenu and the
            // separator after it are hidden together.
            if (!context.SystemContext.Data.JobSrvAccessible)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiSendAsJob_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiJobServerFunctions_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsSeparatorAfterJobServer_Doc);
            }
            // The SEPA transfer entry appears only for SEPA stacks.
            if (_stapel.StackType != UAManagement.Capture.Stapel.StackTypes.SEPA)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiSEPATransfer_Doc);
            }
            // For XR stacks, or when bErechnung is true, the attachment, page-editing, split,
            // insert, OCR and analyze-folder entries are hidden. The KoSIT validation entry is
            // made visible explicitly.
            if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR || bErechnung)
            {
                RemooveToolStripItem(cmsDocumentAlone, tsmiAddNewDoc_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiEditPages_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiAnhang_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tss01_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiInserInToNewDocument_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiSplitDokument_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tss02_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiDoOCR_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiDelOcr_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsmiToAnalyzeActiveFolder_Doc);
                tsmiValidateXRKosit_Doc.Visible = true;
                // Returning here skips the last line, which hides the validation entry for every
                // other document. Setting Visible to true above means an earlier call for a non-XR
                // document does not leave it hidden.
                return;
            }
            RemooveToolStripItem(cmsDocumentAlone, tsmiValidateXRKosit_Doc);
        }

        /// <summary>
        /// Applies the rights and stack-type rules to cmsPageAlone. There is no e-invoice flag, so
        /// only the XR stack type hides the editing and OCR entries. It has the same
        /// BaseModulContext and _stapel requirements as the document menu.
        /// </summary>
        private void SetContextMenuStripVisibilityByModul_cmsPageAlone(UniarchModul uaModul)
        {
            BaseModulContext context = (BaseModulContext)Context;

            if (!context.UserContext.Data.CanExport)
            {
                RemooveToolStripItem(cmsPageAlone, tsmiSaveAs_Page);
            }
            if (!context.UserContext.Data.CanPrint)
            {
                RemooveToolStripItem(cmsPageAlone, tsmiPrint_Page);
            }
            // In UC delivery-note stacks the analyze-active-document entry is hidden; other UC
            // stacks and other modules keep it.
            if (uaModul == UniarchModul.UC)
            {
                if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.LIEFERSCHEIN)
                {
                    RemooveToolStripItem(cmsPageAlone, tsmiToAnalyzeActiveDoc_Page);
                }
            }
            if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
            {
                RemooveToolStripItem(cmsPageAlone, tsmiEditPages_Page);
                RemooveToolStripItem(cmsPageAlone, tss01_Page);
                RemooveToolStripItem(cmsPageAlone, tsmiInserInToNewDocument_Page);
                RemooveToolStripItem(cmsPageAlone, tsmiAppendSelectedToPreviousDoc_Page);
                RemooveToolStripItem(cmsPageAlone, tsmiDoOCR_Page);
                RemooveToolStripItem(cmsPageAlone, tsmiDelOcr_Page);
                RemooveToolStripItem(cmsPageAlone, tsmiToAnalyzeActiveFolder_Page);
            }
        }

        /// <summary>
        /// Mirrors the document-menu rules for cmsMultiSelect. Most entries come as a _Doc_Mult
        /// variant and a _Folder_Mult variant, and some also as _Page_Mult; each rule hides all
        /// variants together. It has no job-name, Wiedervorlage or KoSIT rules and never sets an
        /// entry visible.
        /// </summary>
        private void SetContextMenuStripVisibilityByModul_cmsMultiSelect(UniarchModul uaModul)
        {
            BaseModulContext context = (BaseModulContext)Context;

            if (!context.UserContext.Data.CanExport)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiSaveAs_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSaveAs_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSaveAs_Page_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAs_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAs_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsCSV_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsCSV_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsSapCSV_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsSapCSV_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmi_SaveAsPDFPortfolioMultiSelect_Docs);
                RemooveToolStripItem(cmsMultiSelect, tsmi_SaveAsPDFPortfolioMultiSelect_Folder);
            }
            if (!context.UserContext.Data.CanPrint)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiPrint_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiPrint_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiPrint_Page_Mult);
            }
            if (!context.SystemContext.Data.WorkflowWithExternUser)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmi_workflowMitExternemBenutzerMulti);
                RemooveToolStripItem(cmsMultiSelect, tsmi_workflowMitExternemBenutzer_Folder_Mult);
            }
            // Same precedence as the document menu: the doc and folder standard-workflow entries
            // go when UD lacks StdWorkflowUD or UC lacks StdWorkflowUC.
            if (context.Modul == UniarchModul.UD && context.SystemContext.Data.StdWorkflowUD is null
                || context.Modul == UniarchModul.UC && context.SystemContext.Data.StdWorkflowUC is null)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmi_StandardWorkflow_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmi_StandardWorkflow_Folder_Mult);
            }

            bool bWFSrvAccessible = context.SystemContext.Data.WFSrvAccessible;
            // UC drops the UDD2 exports, the invoice check, the creditor workflows and all
            // accounting exports for both documents and folders, whatever Fibu is set to.
            if (uaModul == UniarchModul.UC)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiExporAsUDD2_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmi_RechnungsprüfungToolStripMenuItem);
                RemooveToolStripItem(cmsMultiSelect, tsmiExporAsUDD2_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmi_KreditorWorkflow_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmi_Kreditorworkflow_Doc_Mult);
                // As in the document menu, delivery-note stacks lose analyze and other UC stacks
                // lose the goods-receipt CSV.
                if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.LIEFERSCHEIN)
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmiToAnalyze_Doc_Mult);
                }
                else
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmiWareneingangCSV_Doc_Mult);
                }
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsCSV_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsCSV_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsSapCSV_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsSapCSV_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsKathagoCSV_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsKathagoCSV_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDatevRechnungswesenPro_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDatevRechnungswesenPro_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevXML_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevXML_Doc_Mult);
                // Without a reachable workflow server both the folder and the document workflow
                // groups go, each with its separator before e-mail.
                if (!bWFSrvAccessible)
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmi_StandardWorkflow_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_KreditorWorkflow_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_workflowMitExternemBenutzer_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiWorkflowServer_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiUCOrdnerWF_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tssBeforeEMail_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_StandardWorkflow_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_Kreditorworkflow_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_workflowMitExternemBenutzerMulti);
                    RemooveToolStripItem(cmsMultiSelect, tsmiWorkflowServer_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiUCOrdnerWF_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_Separator_BeforeEMailMulti);
                }
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsGetMyInvoice_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiExportAsGetMyInvoice_Folder_Mult);
            }
            // The UC folder-workflow entries for documents and folders stay only for UC with an
            // accessible workflow server.
            if (uaModul != UniarchModul.UC || !bWFSrvAccessible)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiUCOrdnerWF_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiUCOrdnerWF_Folder_Mult);
            }
            // Same KVK08/KVK14 rule as the single-document menu, applied to the folder and
            // multi-document KVK entries.
            if (uaModul != UniarchModul.UC
                || _stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK08 && _stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK14)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiKVK_MULTI_Folder);
                RemooveToolStripItem(cmsMultiSelect, tsmikVK_Multi);
            }
            // UD hides the goods-receipt, categorize and set-archive entries and
            // toolStripSeparator11; when FBASCExport is set, the archive entries for documents and
            // folders are hidden as well.
            if (uaModul == UniarchModul.UD)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiWareneingangCSV_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiToCategorize_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiToCategorize_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSetArchive_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, toolStripSeparator11);
                if (context.SystemContext.Data.FBASCExport)
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmiDoArchive_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiDoArchive_Folder_Mult);
                }
                // When _iSBAOption is 1 the export and edit-state entries and separator
                // tss07_Doc_Mult go, and the Fibu rules are skipped.
                if (_iSBAOption == 1)
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmiExportAs_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiExportAs_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiEditState_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tss07_Doc_Mult);
                }
                else
                {
                    if (context.SystemContext.Data.Fibu == FIBU.KeineFibu)
                    {
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAs_Folder_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAs_Doc_Mult);
                    }
                    // Any accounting system other than DATEV hides all DATEV, SAP and Kathago
                    // exports for documents and folders. Unlike the document menu, Sonstige does
                    // not hide the CSV entries here.
                    if (context.SystemContext.Data.Fibu != FIBU.DATEV)
                    {
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevXML_Folder_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevXML_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsSapCSV_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsSapCSV_Folder_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsKathagoCSV_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsKathagoCSV_Folder_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Folder_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiDatevRechnungswesenPro_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiDatevRechnungswesenPro_Folder_Mult);
                    }
                    else if (!context.SystemContext.Data.DATEV_CONNECT_ISACTIVE
                        || string.IsNullOrEmpty(context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS)
                        || !(context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS != ""))
                    {
                        // DATEV with Connect inactive or without an address hides only the Connect
                        // entries.
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Folder_Mult);
                    }
                    else
                    {
                        // DATEV with Connect active and an address set hides Rechnungswesen Pro.
                        // Connect then depends on DTVBD_EXP_CONNECT in MandantContext.
                        RemooveToolStripItem(cmsMultiSelect, tsmiDatevRechnungswesenPro_Doc_Mult);
                        RemooveToolStripItem(cmsMultiSelect, tsmiDatevRechnungswesenPro_Folder_Mult);
                        if (!Context.MandantContext.Data.DTVBD_EXP_CONNECT)
                        {
                            RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Doc_Mult);
                            RemooveToolStripItem(cmsMultiSelect, tsmiExportAsDatevConnect_Folder_Mult);
                        }
                    }
                }
                // As in the document menu, workflow entries need a reachable server and one of the
                // two show flags.
                bool bShowSendWF = context.SystemContext.Data.AlwaysShow_SendWF || context.SystemContext.Data.Show_SendWF;
                if (!bWFSrvAccessible || !bShowSendWF)
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmiWorkflowServer_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_StandardWorkflow_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_KreditorWorkflow_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_workflowMitExternemBenutzer_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tssBeforeEMail_Folder_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiWorkflowServer_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_StandardWorkflow_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_Kreditorworkflow_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_workflowMitExternemBenutzerMulti);
                    RemooveToolStripItem(cmsMultiSelect, tsmi_Separator_BeforeEMailMulti);
                }
                // A null or empty GetMyInvoices API key hides both multi-selection GetMyInvoices
                // entries.
                if (string.IsNullOrEmpty(Context.MandantContext.Data.GMI_API_KEY))
                {
                    RemooveToolStripItem(cmsMultiSelect, tsmiExportAsGetMyInvoice_Doc_Mult);
                    RemooveToolStripItem(cmsMultiSelect, tsmiExportAsGetMyInvoice_Folder_Mult);
                }
            }
            // Here only the send-as-job entry depends on job server access.
            if (!context.SystemContext.Data.JobSrvAccessible)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiSendAsJob_Doc_Mult);
            }
            if (_stapel.StackType != UAManagement.Capture.Stapel.StackTypes.SEPA)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiSEPATransfer_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSEPATransfer_Doc_Mult);
            }
            // XR stacks hide the page-editing, splitting, inserting, attachment and OCR entries
            // for folders, documents and pages alike.
            if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
            {
                RemooveToolStripItem(cmsMultiSelect, tsmiEditPages_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDoOCR_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDelOcr_Folder_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiEditPages_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiAnhang_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tss01_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiInserInToNewDocument_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSplitDokument_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tss02_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDoOCR_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDelOcr_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiEditPages_Page_Mult);
                RemooveToolStripItem(cmsMultiSelect, tss01_Page_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiInserInToNewDocument_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSplitDokument_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tss02_Page_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDoOCR_Page_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiDelOcr_Page_Mult);
            }
        }

        /// <summary>
        /// Hides an entry by setting Visible to false rather than taking it out of the strip. The
        /// item keeps its place and handlers and can be shown again by setting Visible, as the XR
        /// branch does for KoSIT validation. It returns true in every case, and the callers shown
        /// ignore the result.
        /// </summary>
        private bool RemooveToolStripItem(ContextMenuStrip cms, ToolStripItem tsmiItemToRemoove)
        {
            tsmiItemToRemoove.Visible = false;
            return true;
        }

        /// <summary>
        /// Loads the document filter and the thumbnail view filter on every call. The tree is
        /// rebuilt only when m_bThmbAllowRefresh is true; otherwise the filters are still reloaded
        /// but the tree is left as it was.
        /// </summary>
        public void buildTree()
        {
            try
            {
                LoadDocFilter();
                LoadThmbViewFilter();
                if (m_bThmbAllowRefresh)
                {
                    // BeginUpdate and EndUpdate bracket buildTreePriv so the tree can delay
                    // repainting until the rebuild is done.
                    ThmbTree.BeginUpdate();
                    buildTreePriv();
                    ThmbTree.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading the filters or rebuilding is caught and shown in a
                // resizable dialog with sErrMsgByBuild and the full exception text as details.
                // buildTree does not rethrow, so callers get no signal of the failure.
                DetailMessageBox.ShowSizableWithDetails(sErrMsgByBuild, "Initialisierung", MessageBoxButtons.OK, MessageBoxIcon.Hand, true, ex.ToString(), false, 210, false, true);
            }
        }
    }
}
