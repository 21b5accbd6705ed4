/*
 * Builds the right-click menus for a stack (cmsStack) and for a standalone folder (cmsFolderAlone)
 * by removing entries from them. The removals depend on user rights, system and tenant settings,
 * whether the workflow and job servers can be reached, the module and the current stack's type.
 * Each method passes over its menu once, with no state of its own beyond the _stapel and
 * _iSBAOption fields it reads. Entries are only ever removed, never restored, so each rule can
 * only shrink the menu. Several rules remove the same entry, so one item can be passed to
 * RemooveToolStripItem more than once.
 */
using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Newtonsoft.Json;
using UAManagement.Capture;
using UAManagement.Archiv;
using UAManagement.CBase;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UAMgmtUIDynamicParts;
using UAShared.Properties;
using Dralalio.UABase;
using Dralalio.UAMgmtUIFormsBase.ControlCtrl;
using Dralalio.UAChromium;
using UABase55.Archiv;
using Dralalio.Lizenz;
using Dralalio.UAMandant;

namespace Dralalio.Thmb
{
	public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
	{
		#region METHODEN

		#region PRIVATE

		/// <summary>
		/// Removes stack-menu entries in fixed blocks: user rights first, then UC-only rules, then
		/// rules that apply across modules, then UD-only rules, and last the rules keyed on stack
		/// type. A module other than UC or UD skips both module blocks and meets only the rights,
		/// server and stack-type rules.
		/// </summary>
		private void SetContextMenuStripVisibilityByModul_cmsStack(UniarchModul uaModul)
		{
			#region PRIVILEGIES

			// Without export rights, every save and export entry goes, including the DATEV/SAP CSV
			// exports that the module blocks below may also remove.
			if (!Context.UserContext.Data.CanExport)
			{
				RemooveToolStripItem(cmsStack, tsmiExporAsUDD2_Stack);
				RemooveToolStripItem(cmsStack, tsmiExportAs_Stack);
				RemooveToolStripItem(cmsStack, tsmiExportAsCSV_Stack);
				RemooveToolStripItem(cmsStack, tsmiExporAsSapCSV_Stack);
				RemooveToolStripItem(cmsStack, tsmiSaveAs_Stack);
				RemooveToolStripItem(cmsStack, tsmi_SaveAsPDFPortfolio_Stack);
			}
			if (!Context.UserContext.Data.CanPrint)
			{
				RemooveToolStripItem(cmsStack, tsmiPrint_Stack);
			}
			if (!Context.SystemContext.Data.WorkflowWithExternUser)
			{
				RemooveToolStripItem(cmsStack, tsmi_workflowMitExternemBenutzer_Stack);
			}
			// This test reads Context.Modul rather than the uaModul argument, so the
			// standard-workflow entry follows the context's module even if a different module is
			// passed in.
			if ((Context.Modul == UniarchModul.UD && Context.SystemContext.Data.StdWorkflowUD == null) || (Context.Modul == UniarchModul.UC && Context.SystemContext.Data.StdWorkflowUC == null))
			{
				RemooveToolStripItem(cmsStack, tsmi_StandardWorkflow_Stack);
			}

			#endregion PRIVILEGIES

			#region UA_SERVER_1

			// Read once and reused by the UC, cross-module and UD workflow checks below.
			bool bWFSrv1IsOk = Context.SystemContext.Data.WFSrvAccessible;

			#endregion UA_SERVER_1

			#region UC

			// UC keeps no Fibu export at all: UDD2, Personenkonto and creditor workflow go, and
			// further down every CSV and DATEV variant goes too.
			if (uaModul == UniarchModul.UC)
			{
				RemooveToolStripItem(cmsStack, tsmiExporAsUDD2_Stack);
				RemooveToolStripItem(cmsStack, tsmi_Stack_RP);
				RemooveToolStripItem(cmsStack, toolStripSeparator7);
				RemooveToolStripItem(cmsStack, tsmiSetPersonenkonto);
				RemooveToolStripItem(cmsStack, tsmi_KreditorWorkflow_Stack);

				var bArchiveInternUC = Context.SystemContext.Data.ArchiveInternUC;

				// In UC, LIEFERSCHEIN (delivery note) stacks lose data extraction and keep the Wareneingang
				// CSV. All other stack types lose the Wareneingang CSV instead.
				if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.LIEFERSCHEIN)
				{
					RemooveToolStripItem(cmsStack, tsmiDataExtraction_Stack);
				}
				else
				{
					RemooveToolStripItem(cmsStack, tsmiWareneingangCSV_Stack);
				}

				RemooveToolStripItem(cmsStack, tsmiExportAsCSV_Stack);
				RemooveToolStripItem(cmsStack, tsmiExporAsSapCSV_Stack);
				RemooveToolStripItem(cmsStack, tsmiExportAsKathagoCSV_Stack);
				RemooveToolStripItem(cmsStack, tsmiDatevRechnungswesenPro_Stack);
				RemooveToolStripItem(cmsStack, tsmiExportAsDatevConnect_Stack);
				RemooveToolStripItem(cmsStack, tsmiExporAsDatevXml_Stack);

				// In UC the workflow entries depend only on server access; the UD block also
				// requires one of the SendWF display flags.
				if (!bWFSrv1IsOk)
				{
					RemooveToolStripItem(cmsStack, tsmi_StandardWorkflow_Stack);
					RemooveToolStripItem(cmsStack, tsmi_KreditorWorkflow_Stack);
					RemooveToolStripItem(cmsStack, tsmi_workflowMitExternemBenutzer_Stack);
					RemooveToolStripItem(cmsStack, tsmiWorkflowServer_Stack);
					RemooveToolStripItem(cmsStack, tsmiUCOrdnerWF_Stack);
					RemooveToolStripItem(cmsStack, tssBeforeEMail_Stack);
				}

				RemooveToolStripItem(cmsStack, tsmiAddNewFromGetMyInvoice_Stack);
				RemooveToolStripItem(cmsStack, tsmiDocsDelExportedFiBu_Stack);
			}

			#endregion UC

			#region WF_SERVER_1

			// The UC folder workflow entry stays only when the module is UC and the workflow
			// server is reachable; for UC with no server, the block above has already removed it.
			if (uaModul != UniarchModul.UC || !bWFSrv1IsOk)
			{
				RemooveToolStripItem(cmsStack, tsmiUCOrdnerWF_Stack);
			}
			// The kVK entry survives only in UC for KVK08 or KVK14 stacks. Every other
			// module or stack type removes it.
			if (uaModul != UniarchModul.UC || (_stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK08 && _stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK14))
			{
				RemooveToolStripItem(cmsStack, tsmikVK_Stack);
			}

			#endregion WF_SERVER_1

			#region UD

			// UD never offers the Wareneingang CSV, categorizing or setting the archive from the
			// stack menu.
			if (uaModul == UniarchModul.UD)
			{
				RemooveToolStripItem(cmsStack, tsmiWareneingangCSV_Stack);
				RemooveToolStripItem(cmsStack, tsmiToCategorize_Stack);
				RemooveToolStripItem(cmsStack, tsmiSetArchive_Stack);

				// UC removes Personenkonto outright, so within UC and UD it survives only in UD
				// for a stack type value of 512, together with its separator.
				if ((int)_stapel.StackType != 512)
				{
					RemooveToolStripItem(cmsStack, tsmiSetPersonenkonto);
					RemooveToolStripItem(cmsStack, toolStripSeparator9);
				}

				#region FIBU

				// When _iSBAOption is 1, only the generic export goes and every other Fibu rule is
				// skipped, so the DATEV, SAP and Kathago entries all stay.
				if (_iSBAOption == 1)
				{
					RemooveToolStripItem(cmsStack, tsmiExportAs_Stack);
				}
				else
				{
					#region SBA

					// SBA is not NONE, so an SBA setting also falls into the next branch and loses
					// the DATEV, SAP and Kathago exports as well as the generic one.
					if (Context.SystemContext.Data.Fibu == FIBU.SBA)
					{
						RemooveToolStripItem(cmsStack, tsmiExportAs_Stack);
					}

					#endregion SBA

					#region DatevRE

					// Any Fibu setting other than NONE removes these five exports; the
					// DatevConnect rules in the else branch apply only when Fibu is NONE.
					if (Context.SystemContext.Data.Fibu != FIBU.NONE)
					{
						RemooveToolStripItem(cmsStack, tsmiExporAsDatevXml_Stack);
						RemooveToolStripItem(cmsStack, tsmiExporAsSapCSV_Stack);
						RemooveToolStripItem(cmsStack, tsmiExportAsKathagoCSV_Stack);
						RemooveToolStripItem(cmsStack, tsmiExportAsDatevConnect_Stack);
						RemooveToolStripItem(cmsStack, tsmiDatevRechnungswesenPro_Stack);

						// Example: Fibu WARENEINGANG removes the five exports above plus the plain
						// CSV, leaving only the generic export from the Fibu group.
						if (Context.SystemContext.Data.Fibu == FIBU.WARENEINGANG)
						{
							RemooveToolStripItem(cmsStack, tsmiExportAsCSV_Stack);
						}
					}

					#endregion DatevRE

					#region DatevConnect

					else
					{
						// DATEV Connect counts as set up only when its flag is on and an address
						// is present. Then the Rechnungswesen Pro export goes, and the Connect
						// export stays only if the tenant allows it; otherwise the Connect export
						// goes and Rechnungswesen Pro stays.
						if (Context.SystemContext.Data.DATEV_CONNECT_ISACTIVE && !string.IsNullOrEmpty(Context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS) && !Context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS.Equals(""))
						{
							RemooveToolStripItem(cmsStack, tsmiDatevRechnungswesenPro_Stack);

							if (!Context.MandantContext.Data.DTVBD_EXP_CONNECT)
							{
								RemooveToolStripItem(cmsStack, tsmiExportAsDatevConnect_Stack);
							}
						}
						else
						{
							RemooveToolStripItem(cmsStack, tsmiExportAsDatevConnect_Stack);
						}
					}

					#endregion DatevConnect
				}

				#endregion FIBU

				#region WF_SERVER d

				var bArchiveInternUD = Context.SystemContext.Data.ArchiveIntern;
				bool bWFSrv2_Relevant = Context.SystemContext.Data.AlwaysShow_SendWF || Context.SystemContext.Data.Show_SendWF;

				// The workflow entries stay only when the server is reachable and at least one
				// SendWF display flag is set. Example: server reachable but both flags false, so
				// all four workflow entries and the e-mail separator go.
				if (!bWFSrv1IsOk || !bWFSrv2_Relevant)
				{
					RemooveToolStripItem(cmsStack, tsmiWorkflowServer_Stack);
					RemooveToolStripItem(cmsStack, tsmi_StandardWorkflow_Stack);
					RemooveToolStripItem(cmsStack, tsmi_KreditorWorkflow_Stack);
					RemooveToolStripItem(cmsStack, tsmi_workflowMitExternemBenutzer_Stack);
					RemooveToolStripItem(cmsStack, tssBeforeEMail_Stack);
				}

				#endregion WF_SERVER

				#region GMI

				// The GetMyInvoice import needs an API key stored on the tenant; a null or empty
				// key removes it.
				if (String.IsNullOrEmpty(Context.MandantContext.Data.GMI_API_KEY))
				{
					RemooveToolStripItem(cmsStack, tsmiAddNewFromGetMyInvoice_Stack);
				}

				#endregion GMI
			}

			#endregion UD

			// The SEPA transfer entry is kept only for stack type value 128, in any module.
			if ((int)_stapel.StackType != 128)
			{
				RemooveToolStripItem(cmsStack, tsmiSEPATransfer_Stack);
			}
			// For stack type value 1024, scanning, page editing, OCR and analysis go, and the
			// add-document entry is turned into a plain load entry.
			if ((int)_stapel.StackType == 1024)
			{
				RemooveToolStripItem(cmsStack, tsmiScann_Stack);
				RemooveToolStripItem(cmsStack, tsmiAddPage_Stack);

				// The text check means this runs once: after the rename the text no longer equals
				// "Dokument", so a later call neither renames it again nor subscribes
				// tsmiAdd_Click a second time.
				if (tsmiAddNewDocument_Stack.Text == "Dokument")
				{
					tsmiAddNewDocument_Stack.Text = "Hinzuladen ...";
					tsmiAddNewDocument_Stack.Click += new EventHandler(tsmiAdd_Click);
				}

				RemooveToolStripItem(cmsStack, tsmiEditPages_Stack);
				RemooveToolStripItem(cmsStack, tsmiDoOCR_Stack);
				RemooveToolStripItem(cmsStack, tsmiDelOcr_Stack);
				RemooveToolStripItem(cmsStack, tsmiToAnalyze_Stack);
			}
		}

		/// <summary>
		/// Applies to the folder menu the same rules as the stack method, with these additions:
		/// job-server entries depend on configured job names and server access, ZUGFeRD goes in UC,
		/// and UD always removes separator 10.
		/// </summary>
		private void SetContextMenuStripVisibilityByModul_cmsFolderAlone(UniarchModul uaModul)
		{
			#region PRIVILEGIES

			if (!Context.UserContext.Data.CanExport)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAs_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsCSV_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsSapCSV_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiSaveAs_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmi_SaveAsPDFPortfolioFolder_Alone);
			}
			if (!Context.UserContext.Data.CanPrint)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiPrint_Folder);
			}
			if (!Context.SystemContext.Data.WorkflowWithExternUser)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmi_workflowMitExternemBenutzer_Folder);
			}
			if ((Context.Modul == UniarchModul.UD && Context.SystemContext.Data.StdWorkflowUD == null) || (Context.Modul == UniarchModul.UC && Context.SystemContext.Data.StdWorkflowUC == null))
			{
				RemooveToolStripItem(cmsFolderAlone, tsmi_StandardWorkflow_Folder);
			}

			//block nur für JOB SERVER
			bool bThumbJobAnalyzeOk_UC = false;
			bool bThumbThmbJobOCROk_UC = false;
			bool bThumbThmbJobArchivingOk_UC = false;
			bool bThumbThmbJobDatenextraktionOk_UC = false;
			// Only the flags for base.Modul are filled in, so a module other than UC or UD leaves
			// all of them false and loses both job-server entries below.
			if (base.Modul == UniarchModul.UC)
			{
				bThumbJobAnalyzeOk_UC = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_Analyse_UC);
				bThumbThmbJobOCROk_UC = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_OCR_UC);
				bThumbThmbJobArchivingOk_UC = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_Archiving_UC);
				bThumbThmbJobDatenextraktionOk_UC = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_Datenextraktion_UC);
			}

			bool bThumbJobAnalyzeOk_UD = false;
			bool bThumbThmbJobOCROk_UD = false;
			bool bThumbThmbJobArchivingOk_UD = false;
			bool bThumbThmbJobDatenextraktionOk_UD = false;
			if (base.Modul == UniarchModul.UD)
			{
				bThumbJobAnalyzeOk_UD = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_Analyse_UD);
				bThumbThmbJobOCROk_UD = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_OCR_UD);
				bThumbThmbJobArchivingOk_UD = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_Archiving_UD);
				bThumbThmbJobDatenextraktionOk_UD = !String.IsNullOrEmpty(Context.SystemContext.Data.THUMB_JobName_Datenextraktion_UD);
			}

			// The analysis and OCR job entries each stay only if the active module has a job name
			// configured for them. Example: module UD with an empty UD analysis job name removes
			// the analysis entry even when a UC name is set.
			if (!bThumbJobAnalyzeOk_UC && !bThumbJobAnalyzeOk_UD)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiToAnalyseJobSrv_Folder);
			}
			if (!bThumbThmbJobOCROk_UC && !bThumbThmbJobOCROk_UD)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiDoOcrJobSrv_Folder);
			}

			#endregion JOB SERVER

			#region WORKFLOW SERVER

			bool bWFSrv1IsOk = Context.SystemContext.Data.WFSrvAccessible;

			#endregion WORKFLOW SERVER

			#region UC

			// Besides the exports, UC drops ZUGFeRD here, and it drops the creditor workflow
			// before the server check, whatever the server state.
			if (uaModul == UniarchModul.UC)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiExporAsUDD2_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmi_Ordner_RP);
				RemooveToolStripItem(cmsFolderAlone, toolStripSeparator8);
				RemooveToolStripItem(cmsFolderAlone, tsmi_zugferd);

				var bArchiveInternUC = Context.SystemContext.Data.ArchiveInternUC;
				RemooveToolStripItem(cmsFolderAlone, tsmi_KreditorWorkflow_Folder);

				// This follows the same LIEFERSCHEIN rule as the stack menu: data extraction
				// goes for that type, and the Wareneingang CSV goes for all others.
				if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.LIEFERSCHEIN)
				{
					RemooveToolStripItem(cmsFolderAlone, tsmiDataExtraction_Folder);
				}
				else
				{
					RemooveToolStripItem(cmsFolderAlone, tsmiWareneingangCSV_Folder);
				}

				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsCSV_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsSapCSV_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsKathagoCSV_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiDatevRechnungswesenPro_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsDatevConnect_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsDatevXml_Folder);

				if (!bWFSrv1IsOk)
				{
					RemooveToolStripItem(cmsFolderAlone, tsmi_StandardWorkflow_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmi_KreditorWorkflow_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmi_workflowMitExternemBenutzer_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmiWorkflowServer_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmiUCOrdnerWF_Folder);
					RemooveToolStripItem(cmsFolderAlone, tssBeforeEMail_Folder);
				}

				// UC drops the GetMyInvoices entry and the delete-exported-Fibu entry whatever the
				// settings; UD keeps GetMyInvoices only when a tenant API key exists.
				RemooveToolStripItem(cmsFolderAlone, tsmiExportAsGetMyInvoices_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiDocsDelExportedFiBu_Folder);
			}

			#endregion UC

			#region WF_SERVER_1

			// Same UC folder workflow rule as in the stack menu.
			if (uaModul != UniarchModul.UC || !bWFSrv1IsOk)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiUCOrdnerWF_Folder);
			}
			// The kVK entry stays only in UC, and only for KVK08 or KVK14 stacks.
			if (uaModul != UniarchModul.UC || (_stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK08 && _stapel.StackType != UAManagement.Capture.Stapel.StackTypes.KVK14))
			{
				RemooveToolStripItem(cmsFolderAlone, tsmikVK_Folder);
			}

			#endregion WF_SERVER_1

			#region UD

			// Unlike the stack menu, UD does not check the stack type here: separator 10 is always
			// removed, and no Personenkonto rule applies.
			if (uaModul == UniarchModul.UD)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiWareneingangCSV_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiToCategorize_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiSetArchive_Folder);
				RemooveToolStripItem(cmsFolderAlone, toolStripSeparator10);

				#region FIBU

				// The Fibu rules match the stack menu entry for entry, using the _Folder items.
				if (_iSBAOption == 1)
				{
					RemooveToolStripItem(cmsFolderAlone, tsmiExportAs_Folder);
				}
				else
				{
					#region SBA

					if (Context.SystemContext.Data.Fibu == FIBU.SBA)
					{
						RemooveToolStripItem(cmsFolderAlone, tsmiExportAs_Folder);
					}

					#endregion SBA

					#region DatevRE

					if (Context.SystemContext.Data.Fibu != FIBU.NONE)
					{
						RemooveToolStripItem(cmsFolderAlone, tsmiExportAsDatevXml_Folder);
						RemooveToolStripItem(cmsFolderAlone, tsmiExportAsSapCSV_Folder);
						RemooveToolStripItem(cmsFolderAlone, tsmiExportAsKathagoCSV_Folder);
						RemooveToolStripItem(cmsFolderAlone, tsmiExportAsDatevConnect_Folder);
						RemooveToolStripItem(cmsFolderAlone, tsmiDatevRechnungswesenPro_Folder);
						if (Context.SystemContext.Data.Fibu == FIBU.WARENEINGANG)
						{
							RemooveToolStripItem(cmsFolderAlone, tsmiExportAsCSV_Folder);
						}
					}

					#endregion DatevRE

					#region DatevConnect

					else
					{
						if (Context.SystemContext.Data.DATEV_CONNECT_ISACTIVE && !string.IsNullOrEmpty(Context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS) && !Context.SystemContext.Data.DATEV_CONNECT_IP_ADDRESS.Equals(""))
						{
							RemooveToolStripItem(cmsFolderAlone, tsmiDatevRechnungswesenPro_Folder);

							if (!Context.MandantContext.Data.DTVBD_EXP_CONNECT)
							{
								RemooveToolStripItem(cmsFolderAlone, tsmiExportAsDatevConnect_Folder);
							}
						}
						else
						{
							RemooveToolStripItem(cmsFolderAlone, tsmiExportAsDatevConnect_Folder);
						}
					}

					#endregion DatevConnect
				}

				#endregion FIBU

				#region WF_SERVER d

				var bArchiveInternUD = Context.SystemContext.Data.ArchiveIntern;
				bool bWFSrv2_Relevant = Context.SystemContext.Data.AlwaysShow_SendWF || Context.SystemContext.Data.Show_SendWF;

				// Same rule as in the stack menu: both server access and a SendWF display flag are
				// needed to keep the workflow entries.
				if (!bWFSrv1IsOk || !bWFSrv2_Relevant)
				{
					RemooveToolStripItem(cmsFolderAlone, tsmiWorkflowServer_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmi_StandardWorkflow_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmi_KreditorWorkflow_Folder);
					RemooveToolStripItem(cmsFolderAlone, tsmi_workflowMitExternemBenutzer_Folder);
					RemooveToolStripItem(cmsFolderAlone, tssBeforeEMail_Folder);
				}

				#endregion WF_SERVER

				#region GMI

				if (String.IsNullOrEmpty(Context.MandantContext.Data.GMI_API_KEY))
				{
					RemooveToolStripItem(cmsFolderAlone, tsmiExportAsGetMyInvoices_Folder);
				}

				#endregion GMI
			}

			#endregion UD

			#region JOB SERVER

			// When the job server cannot be reached, the send-as-job entry, the job-server submenu
			// and its separator all go, whatever the job names set above.
			if (!Context.SystemContext.Data.JobSrvAccessible)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiSendAsJob_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiJobServerFunctions_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsSeparatorAfterJobServer_Folder);
			}

			#endregion JOB SERVER

			// As in the stack menu, SEPA stays only for stack type value 128.
			if ((int)_stapel.StackType != 128)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiSEPATransfer_Folder);
			}
			// Type value 1024 also removes ZUGFeRD and the add entry, whatever the module.
			if ((int)_stapel.StackType == 1024)
			{
				RemooveToolStripItem(cmsFolderAlone, tsmiScann_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiEditPages_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiDoOCR_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiDelOcr_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmiToAnalyze_Folder);
				RemooveToolStripItem(cmsFolderAlone, tsmi_zugferd);
				RemooveToolStripItem(cmsFolderAlone, tsmiAdd_Folder);
				// The same once-only guard as in the stack menu keeps tsmiAdd_Click from being
				// attached twice to this item.
				if (tsmiAddNewDoc_Folder.Text == "Dokument")
				{
					tsmiAddNewDoc_Folder.Text = "Hinzuladen ...";
					tsmiAddNewDoc_Folder.Click += new EventHandler(tsmiAdd_Click);
				}
			}
		}

		#endregion PRIVATE

		#endregion METHODEN
	}
}
