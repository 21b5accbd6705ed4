// Part of UAThmbCtrl that the first commit lacks: the menu, tool bar and tree event handlers the
// designer files (UAThmbCtrl.Designer, .ToolBarAndMultiSelectMenu.Designer, .FolderPageDocumentMenus.Designer, .StackAndRadialMenus.Designer) and Start wire up but no file
// declares. Each handler does what its item says (texts in the designer files) by calling the
// existing actions of the control (AddPage, Scannen, DoDataExtraction, JobSenden, SetFilterFromTSMI,
// SelectAllVisible ...) or the actions in UAThmbCtrl.Actions.cs. The EnabledChanged handlers let the
// items of a sub menu follow the state of the menu; the DropDownOpening handlers set the items of a
// sub menu from the selection and the server access, as tsmiPages_DropDownOpening does.
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using common_cs;
using UAManagement;
using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl
    {
        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            AddPage();
        }

        private void tsmiAddasGrayscale_Doc_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.Grayscale);
        }

        private void tsmiAddasMonochrom_Doc_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.Monochrome);
        }

        private void tsmiAddasNoConvert_Doc_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.None);
        }

        private void tsmiAddasGrayscale_Folder_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.Grayscale);
        }

        private void tsmiAddasMonochrom_Folder_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.Monochrome);
        }

        private void tsmiAddasNoConvert_Folder_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.None);
        }

        private void tsmiAddasGrayscale_Stack_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.Grayscale);
        }

        private void tsmiAddasMonochrom_Stack_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.Monochrome);
        }

        private void tsmiAddasNoConvert_Stack_Click(object sender, EventArgs e)
        {
            AddPage(AdjustColorType.None);
        }

        private void tsb_Hinzuladen_Click(object sender, EventArgs e)
        {
            AddPageFromToolbar(GetAdjustColorType());
        }

        private void tsb_Grayscals_Click(object sender, EventArgs e)
        {
            AddPageFromToolbar(AdjustColorType.Grayscale);
        }

        private void tsb_Monochrom_Click(object sender, EventArgs e)
        {
            AddPageFromToolbar(AdjustColorType.Monochrome);
        }

        private void tsb_NoConvert_Click(object sender, EventArgs e)
        {
            AddPageFromToolbar(AdjustColorType.None);
        }

        private void tsmi_zugferd_Click(object sender, EventArgs e)
        {
            AddZUGFeRD();
        }

        private void tsmiScann_Doc_Click(object sender, EventArgs e)
        {
            Scannen(true);
        }

        private void tsmiScann_Folder_Click(object sender, EventArgs e)
        {
            Scannen(true);
        }

        private void tsmiScann_Stack_Click(object sender, EventArgs e)
        {
            Scannen(true);
        }

        private void tsmiDataExtraction_Folder_Click(object sender, EventArgs e)
        {
            DoDataExtraction(UAContainerType.Folder);
        }

        private void tsmiDataExtraction_Stack_Click(object sender, EventArgs e)
        {
            DoDataExtraction(UAContainerType.Stack);
        }

        private void tsmiToAnalyzeActiveDoc_Page_Click(object sender, EventArgs e)
        {
            ExtractDataOfPageDocument();
        }

        private void tsmiToAnalyzeActiveFolder_Doc_Click(object sender, EventArgs e)
        {
            AnalyseFolderOfMenuNode(1);
        }

        private void tsmiToAnalyzeActiveFolder_Page_Click(object sender, EventArgs e)
        {
            AnalyseFolderOfMenuNode(2);
        }

        private void tsmiToCategorize_Doc_Click(object sender, EventArgs e)
        {
            Classify(UAContainerType.Document);
        }

        private void tsmiToCategorize_Doc_Mult_Click(object sender, EventArgs e)
        {
            Classify(UAContainerType.Document);
        }

        private void tsmiToCategorize_Folder_Click(object sender, EventArgs e)
        {
            Classify(UAContainerType.Folder);
        }

        private void tsmiToCategorize_Folder_Mult_Click(object sender, EventArgs e)
        {
            Classify(UAContainerType.Folder);
        }

        private void tsmiToCategorize_Stack_Click(object sender, EventArgs e)
        {
            Classify(UAContainerType.Stack);
        }

        private void tsmiDel_Stack_Click(object sender, EventArgs e)
        {
            ClearStack();
        }

        private void tsmiDocsDelArchived_Folder_Click(object sender, EventArgs e)
        {
            DeleteDocsWithState(UAContainerType.Folder, CStack.StackDocToDeleteStateEnum.ARCHIVED);
        }

        private void tsmiDocsDelExportedDMS_Folder_Click(object sender, EventArgs e)
        {
            DeleteDocsWithState(UAContainerType.Folder, CStack.StackDocToDeleteStateEnum.DMS_EXPORTED);
        }

        private void tsmiDocsDelExportedFiBu_Folder_Click(object sender, EventArgs e)
        {
            DeleteDocsWithState(UAContainerType.Folder, CStack.StackDocToDeleteStateEnum.FIBU_EXPORTED);
        }

        private void tsmiDocsDelArchived_Stack_Click(object sender, EventArgs e)
        {
            DeleteDocsWithState(UAContainerType.Stack, CStack.StackDocToDeleteStateEnum.ARCHIVED);
        }

        private void tsmiDocsDelExportedDMS_Stack_Click(object sender, EventArgs e)
        {
            DeleteDocsWithState(UAContainerType.Stack, CStack.StackDocToDeleteStateEnum.DMS_EXPORTED);
        }

        private void tsmiDocsDelExportedFiBu_Stack_Click(object sender, EventArgs e)
        {
            DeleteDocsWithState(UAContainerType.Stack, CStack.StackDocToDeleteStateEnum.FIBU_EXPORTED);
        }

        private void tsmiExportAsUDD2_Doc_Click(object sender, EventArgs e)
        {
            ExportAsUDD2(UAContainerType.Document);
        }

        private void tsmiExportAsUDD2_Doc_Mult_Click(object sender, EventArgs e)
        {
            ExportAsUDD2(UAContainerType.Document);
        }

        private void tsmiExportAsUDD2_Folder_Click(object sender, EventArgs e)
        {
            ExportAsUDD2(UAContainerType.Folder);
        }

        private void tsmiExportAsUDD2_Folder_Mult_Click(object sender, EventArgs e)
        {
            ExportAsUDD2(UAContainerType.Folder);
        }

        private void tsmiExportAsUDD2_Stack_Click(object sender, EventArgs e)
        {
            ExportAsUDD2(UAContainerType.Stack);
        }

        private void tsmiExportAsXML_Doc_Click(object sender, EventArgs e)
        {
            ExportAsXML(UAContainerType.Document);
        }

        private void tsmiExportAsXML_Doc_Mult_Click(object sender, EventArgs e)
        {
            ExportAsXML(UAContainerType.Document);
        }

        private void tsmiExportAsXML_Folder_Click(object sender, EventArgs e)
        {
            ExportAsXML(UAContainerType.Folder);
        }

        private void tsmiExportAsXML_Folder_Mult_Click(object sender, EventArgs e)
        {
            ExportAsXML(UAContainerType.Folder);
        }

        private void tsmiExportAsXml_Stack_Click(object sender, EventArgs e)
        {
            ExportAsXML(UAContainerType.Stack);
        }

        private void tsmikVK_Doc_Click(object sender, EventArgs e)
        {
            tsmikVK_Multi_Click(sender, e);
        }

        private void tsmikVK_Folder_Click(object sender, EventArgs e)
        {
            tsmiKVK_MULTI_Folder_Click(sender, e);
        }

        private void tsmiSaveAs_Doc_Click(object sender, EventArgs e)
        {
            SaveAs(UAContainerType.Document);
        }

        private void tsmiSaveAs_Folder_Click(object sender, EventArgs e)
        {
            SaveAs(UAContainerType.Folder);
        }

        private void tsmiSaveAs_Folder_Mult_Click(object sender, EventArgs e)
        {
            SaveAs(UAContainerType.Folder);
        }

        private void tsmiSaveAs_Page_Click(object sender, EventArgs e)
        {
            SaveAs(UAContainerType.Page);
        }

        private void tsmiSaveAs_Page_Mult_Click(object sender, EventArgs e)
        {
            SaveAs(UAContainerType.Page);
        }

        private void tsmiSaveAs_Stack_Click(object sender, EventArgs e)
        {
            SaveAs(UAContainerType.Stack);
        }

        private void tsmiSendAsEMail_Doc_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Document);
        }

        private void tsmiSendAsEMail_Doc_Mult_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Document);
        }

        private void tsmiSendAsEMail_Folder_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Folder);
        }

        private void tsmiSendAsEMail_Folder_Mult_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Folder);
        }

        private void tsmiSendAsEMail_Page_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Page);
        }

        private void tsmiSendAsEMail_Page_Mult_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Page);
        }

        private void tsmiSendAsEMail_Stack_Click(object sender, EventArgs e)
        {
            SendAsEMail(UAContainerType.Stack);
        }

        private void tsmiSpeichernAlsAnhang_page_Click(object sender, EventArgs e)
        {
            SavePageAsAttachment();
        }

        private void tsmiAnhang_Doc_Click(object sender, EventArgs e)
        {
            AddAttachment();
        }

        private void tsmiAnhang_Doc_Mult_Click(object sender, EventArgs e)
        {
            AddAttachment();
        }

        private void tsmiSendAsJob_Folder_Mult_Click(object sender, EventArgs e)
        {
            JobSenden(UAContainerType.Folder);
        }

        private void tsmiSelectAll_Doc_Click(object sender, EventArgs e)
        {
            SelectAllVisible();
        }

        private void tsmiSelectAll_Folder_Click(object sender, EventArgs e)
        {
            SelectAllVisible();
        }

        private void tsmiSelectAll_Mult_Click(object sender, EventArgs e)
        {
            SelectAllVisible();
        }

        private void tsmiSelectAll_Page_Click(object sender, EventArgs e)
        {
            SelectAllVisible();
        }

        private void tsmiSelectAll_Stack_Click(object sender, EventArgs e)
        {
            SelectAllVisible();
        }

        private void tsmiSetArchive_Doc_Mult_Click(object sender, EventArgs e)
        {
            SetArchive(UAContainerType.Document);
        }

        private void tsmiSetArchive_Folder_Click(object sender, EventArgs e)
        {
            SetArchive(UAContainerType.Folder);
        }

        private void tsmiSetArchive_Stack_Click(object sender, EventArgs e)
        {
            SetArchive(UAContainerType.Stack);
        }

        private void tsmi_StandardWorkflow_DocClick(object sender, EventArgs e)
        {
            StartStandardWorkflow(UAContainerType.Document);
        }

        private void tsmi_StandardWorkflow_Doc_Mult_Click(object sender, EventArgs e)
        {
            StartStandardWorkflow(UAContainerType.Document);
        }

        private void tsmiStandardWorkflow_Folder_Click(object sender, EventArgs e)
        {
            StartStandardWorkflow(UAContainerType.Folder);
        }

        private void tsmi_StandardWorkflow_Folder_Mult_Click(object sender, EventArgs e)
        {
            StartStandardWorkflow(UAContainerType.Folder);
        }

        private void tsmiStandardWorkflow_Stack_Click(object sender, EventArgs e)
        {
            StartStandardWorkflow(UAContainerType.Stack);
        }

        private void tsmi_KreditorWorkflow_Doc_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Document, WorkflowManager.WorkflowSelector.Kreditor);
        }

        private void tsmi_KreditorWorkflow_Folder_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Folder, WorkflowManager.WorkflowSelector.Kreditor);
        }

        private void tsmi_KreditorWorkflow_Folder_Mult_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Folder, WorkflowManager.WorkflowSelector.Kreditor);
        }

        private void tsmi_KreditorWorkflow_Stack_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Stack, WorkflowManager.WorkflowSelector.Kreditor);
        }

        private void tsmi_Kreditorworkflow_Doc_Mult_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Document, WorkflowManager.WorkflowSelector.Kreditor);
        }

        private void tsmiWorkflowServer_Doc_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Document, WorkflowManager.WorkflowSelector.Dialog);
        }

        private void tsmiUCOrdnerWF_Doc_Click(object sender, EventArgs e)
        {
            StartFolderDependentWorkflow(UAContainerType.Document);
        }

        private void tsmiWorkflowServer_Doc_Mult_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Document, WorkflowManager.WorkflowSelector.Dialog);
        }

        private void tsmiUCOrdnerWF_Doc_Mult_Click(object sender, EventArgs e)
        {
            StartFolderDependentWorkflow(UAContainerType.Document);
        }

        private void tsmiWorkflowServer_Folder_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Folder, WorkflowManager.WorkflowSelector.Dialog);
        }

        private void tsmiUCOrdnerWF_Folder_Click(object sender, EventArgs e)
        {
            StartFolderDependentWorkflow(UAContainerType.Folder);
        }

        private void tsmiWorkflowServer_Folder_Mult_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Folder, WorkflowManager.WorkflowSelector.Dialog);
        }

        private void tsmiUCOrdnerWF_Folder_Mult_Click(object sender, EventArgs e)
        {
            StartFolderDependentWorkflow(UAContainerType.Folder);
        }

        private void tsmiWorkflowServer_Stack_Click(object sender, EventArgs e)
        {
            StartWorkflow(UAContainerType.Stack, WorkflowManager.WorkflowSelector.Dialog);
        }

        private void tsmiUCOrdnerWF_Stack_Click(object sender, EventArgs e)
        {
            StartFolderDependentWorkflow(UAContainerType.Stack);
        }

        private void tsmi_workflowMitExternemBenutzer_Doc_Click(object sender, EventArgs e)
        {
            StartWorkflowWithExternUser(UAContainerType.Document);
        }

        private void tsmi_workflowMitExternemBenutzer_Folder_Click(object sender, EventArgs e)
        {
            StartWorkflowWithExternUser(UAContainerType.Folder);
        }

        private void tsmi_workflowMitExternemBenutzer_Folder_Mult_Click(object sender, EventArgs e)
        {
            StartWorkflowWithExternUser(UAContainerType.Folder);
        }

        private void tsmi_workflowMitExternemBenutzer_Stack_Click(object sender, EventArgs e)
        {
            StartWorkflowWithExternUser(UAContainerType.Stack);
        }

        private void Tsmi_workflowMitExternemBenutzerMulti_Click(object sender, EventArgs e)
        {
            StartWorkflowWithExternUser(UAContainerType.Document);
        }

        private void tsmiValidateXRKosit_Doc_Click(object sender, EventArgs e)
        {
            ValidateXRKosit(UAContainerType.Document);
        }

        private void tsmiValidateXRKosit_Doc_Mult_Click(object sender, EventArgs e)
        {
            ValidateXRKosit(UAContainerType.Document);
        }

        private void tsmiValidateXRKosit_Folder_Click(object sender, EventArgs e)
        {
            ValidateXRKosit(UAContainerType.Folder);
        }

        private void tsmiValidateXRKosit_Folder_Mult_Click(object sender, EventArgs e)
        {
            ValidateXRKosit(UAContainerType.Folder);
        }

        private void tsmi_Ordner_RP_Click(object sender, EventArgs e)
        {
            ShowRechnungsPruefung(UAContainerType.Folder);
        }

        private void tsmi_Stack_RP_Click(object sender, EventArgs e)
        {
            ShowRechnungsPruefung(UAContainerType.Stack);
        }

        private void rechnungsprüfungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowRechnungsPruefung(UAContainerType.Document);
        }

        private void rechnungsnrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckRechnungsNr();
        }

        private void tsmiHistorie_Doc_Click(object sender, EventArgs e)
        {
            ShowDocumentHistory();
        }

        private void tsmiWiederVorlage_Doc_Click(object sender, EventArgs e)
        {
            AddWiedervorlage();
        }

        private void tsmiMerge_Folder_Mult_Click(object sender, EventArgs e)
        {
            MergeFolders();
        }

        private void tsmiAnfrageAbschliessen_Click(object sender, EventArgs e)
        {
            CloseRequestFolder();
        }

        private void tsmi_FilterFixiert_Click(object sender, EventArgs e)
        {
            SetFilterFromTSMI();
            CheckActiveDocumentWithStackFilter(_DocFilter);
        }

        private void tsmi_FilterXRechnung_Click(object sender, EventArgs e)
        {
            SetFilterFromTSMI();
            CheckActiveDocumentWithStackFilter(_DocFilter);
        }

        private void tsmi_FilterZUGFeRD_Click(object sender, EventArgs e)
        {
            SetFilterFromTSMI();
            CheckActiveDocumentWithStackFilter(_DocFilter);
        }

        private void tsbWatcher_Click(object sender, EventArgs e)
        {
            LoadWatchedFiles();
        }

        private void tsbtnStackTransfer_Click(object sender, EventArgs e)
        {
            OnStackTransfer?.Invoke(this, EventArgs.Empty);
        }

        private void tsmiAddNewDoc_Doc_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiAddNewDoc_Folder_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiDocsDel_Folder_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiDocsDel_Stack_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiDocuments_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Doc_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Doc_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Folder_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Folder_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Page_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Page_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditPages_Stack_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiEditState_Doc_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiExportAs_Doc_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiExportAs_Doc_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiExportAs_Folder_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiExportAs_Folder_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiExportAs_Stack_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiFoulders_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiPages_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Doc_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Doc_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Folder_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Folder_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Page_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Page_Mult_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiSendAs_Stack_EnabledChanged(object sender, EventArgs e)
        {
            SyncDropDownEnabled(sender as ToolStripMenuItem);
        }

        private void tsmiAdd_Doc_DropDownOpening(object sender, EventArgs e)
        {
            OpenAddMenu(sender as ToolStripMenuItem);
        }

        private void tsmiAdd_Folder_DropDownOpening(object sender, EventArgs e)
        {
            OpenAddMenu(sender as ToolStripMenuItem);
        }

        private void tsmiAddPage_Stack_DropDownOpening(object sender, EventArgs e)
        {
            OpenAddMenu(sender as ToolStripMenuItem);
        }

        private void tsddb_HinzuladenAls_DropDownOpening(object sender, EventArgs e)
        {
            OpenAddMenu(sender as ToolStripDropDownItem);
        }

        private void tsmiEditPages_Stack_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Stack, GetDictVisibleULDocsFromStack().Count > 0);
        }

        private void tsmiEditPages_Folder_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Folder, GetDictVisibleULDocsFromFolderSelection().Count > 0);
        }

        private void tsmiEditPages_Folder_Mult_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Folder_Mult, GetDictVisibleULDocsFromFolderSelection().Count > 0);
        }

        private void tsmiEditPages_Doc_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Doc, m_dicSelectedDocsExtraUnlocked.Count > 0);
        }

        private void tsmiEditPages_Doc_Mult_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Doc_Mult, m_dicSelectedDocsExtraUnlocked.Count > 0);
        }

        private void tsmiEditPages_Page_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Page, m_dicSelectedPagesExtraUnlocked.Count > 0);
        }

        private void tsmiEditPages_Page_Mult_DropDownOpening(object sender, EventArgs e)
        {
            OpenEditPagesMenu(tsmiEditPages_Page_Mult, m_dicSelectedPagesExtraUnlocked.Count > 0);
        }

        private void tsmiSendAs_Doc_DropDownOpening(object sender, EventArgs e)
        {
            OpenSendAsMenu(tsmiSendAs_Doc, tsmiSendAsJob_Doc);
        }

        private void tsmiSendAs_Doc_Mult_DropDownOpening(object sender, EventArgs e)
        {
            OpenSendAsMenu(tsmiSendAs_Doc_Mult, tsmiSendAsJob_Doc_Mult);
        }

        private void tsmiWorkflowServer_Doc_DropDownOpening(object sender, EventArgs e)
        {
            tsmiWorkflowServer_Doc.Enabled = Context.SystemContext.Data.WFSrvAccessible;
        }

        private void tsmi_Workflow_Send_Multi_DropDownOpening(object sender, EventArgs e)
        {
            tsmiWorkflowServer_Doc_Mult.Enabled = Context.SystemContext.Data.WFSrvAccessible;
        }

        #region Tree events

        private void ThmbTree_Leave(object sender, EventArgs e)
        {
            m_lastToolTipNodeKey = "";
            ultraToolTipManager1.HideToolTip();
        }

        /// <summary>
        /// Touch gestures (scan client) are only taken over document and page nodes.
        /// </summary>
        private void ThmbTree_GestureQueryStatus(object sender, Infragistics.Win.Touch.GestureQueryStatusEventArgs e)
        {
            UltraTreeNode node = ThmbTree.GetNodeFromPoint(ThmbTree.PointToClient(e.Location));
            e.Enabled = node is DocumentNode || node is PageNode;
        }

        private void ThmbTree_GestureStarting(object sender, Infragistics.Win.Touch.GestureStartingEventArgs e)
        {
            e.Cancel = ThmbTree.GetNodeFromPoint(ThmbTree.PointToClient(e.Location)) == null;
        }

        /// <summary>
        /// Press and hold on a document or page opens its radial menu, like the middle mouse button.
        /// </summary>
        private void ThmbTree_PressAndHoldGesture(object sender, Infragistics.Win.Touch.PressAndHoldGestureEventArgs e)
        {
            if (!_bShowRadialMenu)
                return;
            System.Drawing.Point pt = ThmbTree.PointToClient(e.Location);
            UltraTreeNode node = ThmbTree.GetNodeFromPoint(pt);
            if (node is DocumentNode || node is PageNode)
            {
                if (!node.Selected)
                {
                    ThmbTree.SelectedNodes.Clear();
                    node.Selected = true;
                }
                ReactTouchAndHold(pt, node is DocumentNode);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Dragging the selection starts a move inside the tree; ThmbTree_DragOver and
        /// ThmbTree_DragDrop work on the selected nodes.
        /// </summary>
        private void ThmbTree_SelectionDragStart(object sender, EventArgs e)
        {
            if (ThmbTree.SelectedNodes.Count == 0)
                return;
            m_dic_currentSelection.Clear();
            foreach (UltraTreeNode node in ThmbTree.SelectedNodes)
            {
                if (!m_dic_currentSelection.ContainsKey(node.Key))
                    m_dic_currentSelection.Add(node.Key, node);
            }
            ThmbTree.DoDragDrop(ThmbTree.SelectedNodes, DragDropEffects.Move);
        }

        #endregion

        #region Helpers of the handlers

        /// <summary>
        /// The tool bar loads into the selected node, or into the active folder, or the stack.
        /// </summary>
        private void AddPageFromToolbar(AdjustColorType? colorType)
        {
            if (_stapel == null)
                return;
            if (ThmbTree.SelectedNodes.Count == 1)
                m_cmsTreeOpenningNode = ThmbTree.SelectedNodes[0];
            else
                m_cmsTreeOpenningNode = (string.IsNullOrEmpty(_StackManager.ActiveFolderUid) ? null : ThmbTree.GetNodeByKey(_StackManager.ActiveFolderUid)) ?? m_StapelRootNode;
            if (m_cmsTreeOpenningNode is PageNode)
                m_cmsTreeOpenningNode = m_cmsTreeOpenningNode.Parent;
            AddPage(colorType);
        }

        /// <summary>
        /// Data extraction of the document of the page the menu was opened on.
        /// </summary>
        private void ExtractDataOfPageDocument()
        {
            if (m_cmsTreeOpenningNode == null || !(m_cmsTreeOpenningNode.Parent is DocumentNode))
                return;
            CCapUDDocument doc = _StackManager.GetDocumentFromID(m_cmsTreeOpenningNode.Parent.Key);
            if (doc == null || IsDocLockedIntern(m_cmsTreeOpenningNode.Parent))
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                doc.Analyse();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            _StackManager.ActiveDocumentUid = doc.Guid;
        }

        /// <summary>
        /// Analyses the folder of the node the menu was opened on (nLevelsUp 1: document, 2: page).
        /// </summary>
        private void AnalyseFolderOfMenuNode(int nLevelsUp)
        {
            UltraTreeNode node = m_cmsTreeOpenningNode;
            for (int i = 0; i < nLevelsUp && node != null; i++)
                node = node.Parent;
            CFolder folder = node != null ? _StackManager.GetFolderFromID(node.Key) : null;
            if (folder == null)
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                folder.Analyse();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ShowDocumentHistory()
        {
            if (!(m_cmsTreeOpenningNode is DocumentNode))
                return;
            using (UACommonDlg.DlgDocumentHistorie dlg = new UACommonDlg.DlgDocumentHistorie(Context.SystemContext, m_cmsTreeOpenningNode.Key))
                dlg.ShowDialog(this);
        }

        private void AddWiedervorlage()
        {
            CCapUDDocument doc = m_cmsTreeOpenningNode is DocumentNode ? _StackManager.GetDocumentFromID(m_cmsTreeOpenningNode.Key) : null;
            if (doc == null)
                return;
            using (global::UACommonDlg.DlgWiedervorlageCap dlg = new global::UACommonDlg.DlgWiedervorlageCap(Context.SystemContext, Context.UserContext, Context.MandantContext, doc, Modul))
                dlg.ShowDialog(this);
        }

        /// <summary>
        /// The items of a sub menu are enabled and disabled with the menu.
        /// </summary>
        private static void SyncDropDownEnabled(ToolStripMenuItem menu)
        {
            if (menu == null)
                return;
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                    item.Enabled = menu.Enabled;
            }
        }

        /// <summary>
        /// "Hinzuladen als": a document takes files only when it is neither read-only nor fixed.
        /// </summary>
        private void OpenAddMenu(ToolStripDropDownItem menu)
        {
            if (menu == null || !menu.Enabled)
                return;
            DocumentNode doc = m_cmsTreeOpenningNode as DocumentNode;
            bool bEnabled = _stapel != null && (doc == null || (!doc.ReadOnly && !doc.ThumbDocFix && !IsDocLockedIntern(doc)));
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item is ToolStripMenuItem || item is ToolStripButton)
                    item.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// "Seiten bearbeiten": its items need at least one unlocked document or page.
        /// </summary>
        private static void OpenEditPagesMenu(ToolStripMenuItem menu, bool bEditable)
        {
            if (!menu.Enabled)
                return;
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                    item.Enabled = bEditable;
            }
        }

        /// <summary>
        /// "Senden als": the job entry needs the job server, the workflow entries the workflow
        /// server.
        /// </summary>
        private void OpenSendAsMenu(ToolStripMenuItem menu, ToolStripMenuItem tsmiJob)
        {
            if (!menu.Enabled)
                return;
            tsmiJob.Visible = Context.SystemContext.Data.JobSrvAccessible;
            bool bWF = Context.SystemContext.Data.WFSrvAccessible;
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item is ToolStripMenuItem && (item.Name.IndexOf("workflow", StringComparison.OrdinalIgnoreCase) >= 0
                    || item.Name.IndexOf("OrdnerWF", StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    if (!bWF)
                        item.Enabled = false;
                }
            }
        }

        #endregion
    }
}
