/*
 * Saves the document in whichever viewer is visible, swaps the Vorgang and Job controls while
 * keeping their event wiring in step, imports user-chosen files into the current stack, and
 * handles job fetch requests that may need a Mandant change first. Saving tries the annotation
 * viewer before the document viewer and reports an error if neither is visible. The Vorgang and
 * Job setters unregister the old control before storing a new one, and register the new one only
 * once SuccessfullRegistered is set. Job and workflow fetch events from the job control all end in
 * _UAJob_JobFetchEntry. That handler calls HandleFetchJobEntrys only after the job's Mandant,
 * Kanzlei and Betrieb match the current context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DocumentViewer;
using UAManagement;
using UAManagement.Common;
using UAManagement.Exceptions;
using UAManagement.Helpers;
using UACommonDlg;
using Dralalio.UACommonDlg;
using common_cs;
using Dralalio.Common;
using Dralalio.Common.Applications;
using Dralalio.Common.Events;
using Dralalio.Context;
using Dralalio.DB.Models.Mandanten;
using Dralalio.Helpers;
using Dralalio.ICRDocument;
using Dralalio.Viewer.Controls.ImageViewer;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.Sets;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.Sets.Edit;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.Sets.Sign;
using Dralalio.Viewer.Controls.UADocManagerCtrl;
using Dralalio.Viewer.Controls.ViewerControl;
using Dralalio.Xml;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using WELTADOR;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using static Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer;

namespace Dralalio
{
    public partial class UDInstance : CapInstance
    {
        #region Documentviewer
        /// <summary>
        /// Starts from a success result. The annotation-viewer branch returns it unchanged after
        /// saving, so that path reports success without checking any outcome. Only the
        /// document-viewer branch also archives and can turn the result into a failure.
        /// </summary>
        public BoolResult SaveViewerDocument()
        {
            var retVal = new BoolResult
            {
                Error = null,
                Result = true
            };

            if (_UAAnnDocViewer != null && _UAAnnDocViewer.Visible)
            {
                _UAAnnDocViewer.SaveCurrentFile();
                return retVal;
            }

            if (_UADocViewer != null && _UADocViewer.Visible)
            {
                _UADocViewer.SaveCurrentFile();
                var test = _UADocViewer.ArchiveNewDocument();

                // A negative result counts as a failed archive.
                if ((int)test < 0)
                {
                    retVal.Result = false;
                    // The raw archive result is appended to the message so the failing code shows
                    // up in the error text.
                    retVal.Error = new CManageError("Das Archivieren nach dem Speichern des Dokumentes war nicht erfolgreich: " + test);
                }

                return retVal;
            }

            // Each hint line is appended only when the matching viewer reference is non-null. If
            // both are null, the message carries just the generic sentence.
            var tmpAnn = UAAnnDocViewer == null ? "" : Environment.NewLine + " UAAnnDocViewer ist nicht registriert oder nicht sichtbar.";
            var tmpVis = _UADocViewer == null ? "" : Environment.NewLine + " UADocViewer ist nicht registriert oder nicht sichtbar.";
            var text = "Das Speichern des Dokumentes war nicht erfolgreich. " + tmpAnn + tmpVis;

            retVal.Result = false;
            retVal.Error = new CManageError(text);
            return retVal;
        }
        #endregion

        #region Vorgang, Job
        /// <summary>
        /// Assigning the same instance again does nothing. A new instance replaces an old one only
        /// after the old one is unregistered. Registration waits until SuccessfullRegistered is
        /// true. A null value only unregisters a present control, and this setter does not write
        /// the field in that case.
        /// </summary>
        public UAVorgangCtrl UAVorgang
        {
            get
            {
                return _UAVorgang;
            }
            set
            {
                if (value == null)
                {
                    if (_UAVorgang != null)
                        UnregisterUDVorgang();
                }
                else if (_UAVorgang == null)
                {
                    _UAVorgang = value;

                    if (SuccessfullRegistered)
                        RegisterUDVorgang();
                }
                else if (_UAVorgang != value)
                {
                    UnregisterUDVorgang();
                    _UAVorgang = value;

                    if (SuccessfullRegistered)
                        RegisterUDVorgang();
                }
            }
        }
        /// <summary>
        /// Same replacement rules as UAVorgang. RegisterUDJob subscribes the job and workflow
        /// events and hands the contexts to the control.
        /// </summary>
        public UAJobCtrl UAJob
        {
            get
            {
                return _UAJob;
            }
            set
            {
                if (value == null)
                {
                    if (_UAJob != null)
                        UnregisterUDJob();
                }
                else if (_UAJob == null)
                {
                    _UAJob = value;

                    if (SuccessfullRegistered)
                        RegisterUDJob();
                }
                else if (_UAJob != value)
                {
                    UnregisterUDJob();
                    _UAJob = value;

                    if (SuccessfullRegistered)
                        RegisterUDJob();
                }
            }
        }
        #endregion

        #region File/Folder-Operations
        /// <summary>
        /// Builds the allowed extension list and dialog filter from the stack type and user
        /// settings, lets the user pick files, and passes them to the current stack in one call. It
        /// can optionally delete the source files afterwards.
        /// </summary>
        public FileOperationResult AddFiles()
        {
            var dlg = new OpenFileDialog();
            dlg.Multiselect = true;
            string[] fileExtensions;

            // XR stacks accept only XML e-invoices and switch on OCR and analysis for the current
            // stack before the dialog opens.
            if (StapelManager.GetCurrentStack().StackType == UAManagement.Capture.Stapel.StackTypes.XR)
            {
                fileExtensions = new string[] { "xml" };
                dlg.Filter = $"E-Rechnung|*.xml";
                StapelManager.GetCurrentStack().AutoOCR = true; // forced OCR
                StapelManager.GetCurrentStack().AutoAnalyse = true; // forced analyse, because Analysis xml file must be generated!
            }
            else
            {
                // XML is excluded from the selectable types when the user setting
                // XRechnungInSeperateStack is true. It is offered as a seventh extension only when
                // that setting is false.
                if (_UserContext.Data.XRechnungInSeperateStack)
                {
                    fileExtensions = new string[] { "tif", "tiff", "pdf", "jpg", "dwtiff", "jpeg" };
                    dlg.Filter = $"Dokumente|*.tif;*.tiff;*.pdf;*.dwtiff;*.jpg;*.jpeg|" +
                                 $"Bilder|*.tif;*.tiff|" +
                                 $"PDF-Dateien|*.pdf|" +
                                 $"Fotos|*.jpg;*.jpeg|" +
                                 $"Docuware|*.dwtiff";

                }
                else
                {
                    fileExtensions = new string[] { "tif", "tiff", "pdf", "jpg", "dwtiff", "jpeg", "xml" };
                    dlg.Filter = $"Dokumente|*.tif;*.tiff;*.pdf;*.dwtiff;*.jpg;*.jpeg;*.xml|" +
                                 $"Bilder|*.tif;*.tiff|" +
                                 $"PDF-Dateien|*.pdf|" +
                                 $"Fotos|*.jpg;*.jpeg|" +
                                 $"Docuware|*.dwtiff|" +
                                 $"E-Rechnungen|*.xml";

                }

            }

            // Opens in the folder of the last import. If that folder no longer exists, it falls
            // back to the user's Personal folder.
            if (Directory.Exists(_UserContext.Data.Dir_FileAdd))
                dlg.InitialDirectory = _UserContext.Data.Dir_FileAdd;
            else
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // RestoreDirectory resets the process working directory after the dialog closes.
            // DRALALIO leaves it at the folder the user browsed to.
            if (_SystemContext.Data.OEM != OEM_TYPE.DRALALIO)
                dlg.RestoreDirectory = true;

            List<string> filelist = new List<string>();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen names are checked against the same extension list. A mismatch returns
                // BAD_EXTENSION before anything is added to the stack or deleted.
                if (!CHelpFunctions.HasFileValidExtension(dlg.FileNames, fileExtensions))
                    return FileOperationResult.BAD_EXTENSION;

                // Processes pending window messages so the UI can repaint after the dialog closes,
                // before the import starts.
                Application.DoEvents();

                bool bFilterFile = _MandantenContext.Data.UD_FILTER_BEIM_EINLADEN;

                int nMaximumFileNameLength =
                    (int)CHelpers.GetOverloadSetting(_MandantenContext.Data.LEERDOK, _UserContext.Data.LEERDOK, null, 5000);

                string path = "";
                // After the loop, path holds the directory of the last selected file. Because all
                // selections come from one dialog folder, that folder is stored as the next
                // initial directory.
                foreach (string curFile in dlg.FileNames)
                {
                    filelist.Add(curFile);
                    path = Path.GetDirectoryName(curFile);
                }

                _UserContext.Data.Dir_FileAdd = path;
                StapelManager.GetCurrentStack().AddFile(filelist);

                if (dlg.FileNames.Length > 0)
                {
                    // Show QuestionDialog to Delete the Source Files
                    if (ShowDelSourceFilesQry)
                    {
                        var text = "Sollen die Ursprungsdateien gelöscht werden?";
                        var caption = "Ursprungsdateien löschen";
                        var result = MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            var failed = false;
                            // Each file is deleted independently, and a failure only sets a flag.
                            // The remaining files are still tried, and a single warning summarizes
                            // any failures at the end.
                            foreach (var file in dlg.FileNames)
                            {
                                try
                                {
                                    if (File.Exists(file))
                                        File.Delete(file);
                                }
                                catch (Exception e)
                                {
                                    failed = true;
                                }
                            }

                            if (failed)
                                MessageBox.Show("Es konnten nicht alle Ursprungsdateien gelöscht werden.", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }

            // Returned both after a successful import and when the dialog is cancelled. Only the
            // extension check produces a different result.
            return FileOperationResult.Addingfiles;
        }
        #endregion

        /// <summary>
        /// Workflow events are routed to the same three handlers as job events, so fetching a
        /// workflow entry follows the same Mandant checks. SetContext runs after the subscriptions.
        /// </summary>
        private void RegisterUDJob()
        {
            _UAJob.JobFetchEntry += new EventHandler<CJobFetchEntryEventArgs>(_UAJob_JobFetchEntry);
            _UAJob.JobNotifyer += new EventHandler<CJobNotifyEventArgs>(_UAJob_JobNotifyer);
            _UAJob.JobCountNotifyer += new EventHandler<CJobCountNotifierEventArgs>(_UAJob_JobCountNotifyer);

            _UAJob.WorkflowFetchEntry += new EventHandler<CJobFetchEntryEventArgs>(_UAJob_JobFetchEntry);
            _UAJob.WorkflowNotifyer += new EventHandler<CJobNotifyEventArgs>(_UAJob_JobNotifyer);
            _UAJob.WorkflowCountNotifyer += new EventHandler<CJobCountNotifierEventArgs>(_UAJob_JobCountNotifyer);

            _UAJob.SetContext(Modul, _SystemContext, _UserContext, _MandantenContext);
        }

        /// <summary>
        /// Re-raises the count notification to this instance's listeners with the original sender.
        /// </summary>
        private void _UAJob_JobCountNotifyer(object sender, CJobCountNotifierEventArgs e)
        {
            OnJobCountNotifyer(sender, e);
        }

        /// <summary>
        /// Re-raises the job notification to this instance's listeners with the original sender.
        /// </summary>
        private void _UAJob_JobNotifyer(object sender, CJobNotifyEventArgs e)
        {
            OnJobNotifyer(sender, e);
        }

        /// <summary>
        /// Decides whether a fetched job can be handled in the current context. If the Mandant is
        /// unset (-1) or differs from the job, the user may be offered a change. When the Mandant
        /// matches, Kanzlei and Betrieb must match too. A null result from HandleFetchJobEntrys
        /// marks the change as failed, which keeps the document tab from being activated.
        /// </summary>
        private void _UAJob_JobFetchEntry(object sender, CJobFetchEntryEventArgs e)
        {
            int mandantNr = e.MandNr;
            var tabIsChanged = false;

            //select mandant from job                 
            if (_MandantenContext.Data.MandantNr.Equals(-1) || !mandantNr.Equals(_MandantenContext.Data.MandantNr))
            {
                if (_bAllowMandantChange)
                {
                    if (MessageBox.Show("Zum Abholen des Jobs muss der Mandant gewechselt werden.\n\nWollen Sie den Mandanten wechseln ?",
                                        "Job", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        // A true result from RequireMandantChange ends handling here.
                        if (RequireMandantChange(mandantNr, e.Kanzlei, e.BetriebNr, CMandantChangeRequiredEventArgs.VersandArt.Job))
                            return;

                        // The context is checked again after the change attempt. If the job's
                        // MandNr or Kanzlei still differs, handling stops silently without a
                        // message.
                        if (!e.MandNr.Equals(_MandantenContext.Data.MandantNr) || !e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei))
                            return;

                        //großer Erfolg ?
                        if (HandleFetchJobEntrys(e) != null) 
                        {
                            // Zuweisung läuft!
                        }
                        else
                        {
                            //Wechsel ist gescheitert
                            tabIsChanged = true;
                        }
                    }
                }
                else
                {
                    // When Mandant changes are not allowed, the user is only informed and nothing
                    // is fetched.
                    MessageBox.Show("Zum Abholen dieses Jobs müssen Sie vorher den Mandanten wechseln.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else if (mandantNr.Equals(_MandantenContext.Data.MandantNr))
            {
                // Example: the context has Mandant 12 and Kanzlei 0, and the job has Mandant 12
                // and Kanzlei 3. The Kanzlei differs, the current Kanzlei is 0 and the job's is
                // above 0, so the Kanzlei-mode message is shown and handling stops.
                if (!e.MandNr.Equals(_MandantenContext.Data.MandantNr) || !e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei))
                {
                    if (_MandantenContext.Data.Kanzlei == 0 && e.Kanzlei > 0)
                        MessageBox.Show("Die Kanzlei konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Kanzleimodus.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                        MessageBox.Show("Der Mandant konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Mandantenmodus.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }
                else if (_SystemContext.Data.Fibu == FIBU.SKR03_Betrieb && _MandantenContext.Data.GlbBetriebNr != e.BetriebNr)
                {
                    MessageBox.Show("Der Betrieb konnte nicht ausgewählt werden.\nBitte wechseln Sie in den ausgewählten Betrieb.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //großer Erfolg ?
                if (HandleFetchJobEntrys(e) != null)
                {
                    // Zuweisung läuft!
                }
                else
                {
                    //Wechsel ist gescheitert
                    tabIsChanged = true;
                }
            }

            // Every path that neither returns early nor got a null fetch result reaches this
            // check. That includes a declined or disallowed Mandant change. The document tab is
            // raised only if the job requests it.
            if (!tabIsChanged && e.SetDocumentTabAktiv)
            {
                //Alles O.K., fokus auf Document-Tab
                OnDocumentTabAktiv(this, new EventArgs());
            }
        }
    }
}
