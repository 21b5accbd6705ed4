// Own code that the tree lacks: Dralalio.CapInstance, the base of the capture instances UCInstance
// (UniCapture) and UDInstance (Bririvan UD), written from what those two and UAInstance (its own
// base) use. It holds the stack manager, the Fibu connector and the file watcher of a signed-in
// instance, switches the client (Mandant) and passes the job/process notifications of its
// components on to the program that hosts the instance.
// The members on the viewer and the document manager (_UAAnnDocViewer, _UADocManager and what works
// on them) are in CapInstance.Viewer.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonUD.OCRView;

namespace Dralalio
{
    public abstract partial class CapInstance : UAInstance
    {
        protected CStackManager _StapelManager;
        protected IExternFibu _ExternFibu;
        protected UADirWatcher _Watcher;
        protected DocIndexHighlight _DocIndexHighlight;
        protected SceyeCtrl _SceyeCtrl;
        protected IUDInputMask _InputMask;
        protected OCRViewController _OCRViewController = new OCRViewController();

        /// <summary>Whether fetched jobs and processes may switch the client (see RequireMandantChange).</summary>
        protected bool _bAllowMandantChange = true;

        /// <summary>True while the instance changes the active object itself.</summary>
        protected bool _bActiveChanging = false;

        protected CapInstance() : base()
        {
        }

        protected CapInstance(CSystemContext systemContext, CUserContext userContext) : base(systemContext, userContext)
        {
        }

        #region Events passed on to the hosting program

        public event EventHandler<CJobNotifyEventArgs> JobNotifyer;
        public event EventHandler<CJobCountNotifierEventArgs> JobCountNotifyer;
        public event EventHandler<CVorgangNotifyEventArgs> DmsNotifyer;
        public event EventHandler<CVorgangCountNotifyEventArgs> DmsCountNotifyer;
        public event EventHandler DocumentTabAktiv;
        public event EventHandler<CMandantChangeRequiredEventArgs> MandantChangeRequired;
        public event EventHandler<CBeforeDocProcessingEventArgs> BeforeDocProcessing;

        protected virtual void OnJobNotifyer(object sender, CJobNotifyEventArgs e)
        {
            JobNotifyer?.Invoke(sender, e);
        }

        protected virtual void OnJobCountNotifyer(object sender, CJobCountNotifierEventArgs e)
        {
            JobCountNotifyer?.Invoke(sender, e);
        }

        protected virtual void OnDmsNotifyer(object sender, CVorgangNotifyEventArgs e)
        {
            DmsNotifyer?.Invoke(sender, e);
        }

        protected virtual void OnDmsCountNotifyer(object sender, CVorgangCountNotifyEventArgs e)
        {
            DmsCountNotifyer?.Invoke(sender, e);
        }

        /// <summary>Tells the program to bring the document tab to the front (after a job or process was fetched).</summary>
        protected virtual void OnDocumentTabAktiv(object sender, EventArgs e)
        {
            DocumentTabAktiv?.Invoke(sender, e);
        }

        protected virtual void On_UADocManager_BeforeDocProcessing(object sender, CBeforeDocProcessingEventArgs e)
        {
            BeforeDocProcessing?.Invoke(sender, e);
        }

        /// <summary>
        /// A fetched job or process belongs to another client: the program may veto the switch
        /// (MandantChangeRequired, Cancel), else the instance switches to that client. True when
        /// the switch did not happen (vetoed or failed); the caller then stops the fetch.
        /// </summary>
        protected bool RequireMandantChange(int nMandNr, int nKanzlei, int nBetriebNr, CMandantChangeRequiredEventArgs.VersandArt art)
        {
            var args = new CMandantChangeRequiredEventArgs(nMandNr, nKanzlei, nBetriebNr, art);
            MandantChangeRequired?.Invoke(this, args);
            if (args.Cancel)
                return true;
            return SetMandant(nMandNr, nKanzlei, nBetriebNr, "") != 0;
        }

        #endregion

        #region Properties

        public CStackManager StapelManager
        {
            get { return _StapelManager; }
        }

        public UADirWatcher Watcher
        {
            get { return _Watcher; }
        }

        #endregion

        #region Start

        /// <summary>
        /// After sign-in: the stack manager of this module and client is made (the derived
        /// instances hook their handlers on it right after this call) and the index highlight
        /// follows it.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            _StapelManager = new CStackManager(_SystemContext, _UserContext, _MandantenContext, Modul);
            _StapelManager.ExternFibu = _ExternFibu;
            _DocIndexHighlight = new DocIndexHighlight(_StapelManager);
        }

        /// <summary>Makes the Fibu connector the installation is set up for, if there is one.</summary>
        protected void CreateStdExternFibu()
        {
            bool bCreated = false;
            IExternFibu ef = IExternalFibuHelper.GetExternFibu(_SystemContext, _UserContext, _MandantenContext, Modul, ref bCreated, false);
            if (bCreated && ef != null)
            {
                _ExternFibu = ef;
                if (_StapelManager != null)
                    _StapelManager.ExternFibu = ef;
            }
        }

        #endregion

        #region Client and booking period

        /// <summary>
        /// Switches the signed-in user to another client. 0 on success, -5 while nobody is signed
        /// in, else the (negative) result of the switch. The stack manager then holds the stacks
        /// of the new client, the user's standard stack active.
        /// </summary>
        protected virtual int SetMandant(int nMandantNr, int nKanzlei, int nBetriebNr, string sBeschr, bool mandSync = true, int maxKontoLenght = -1)
        {
            if (!_bSuccessfullRegistered)
                return -5;

            CUserContext.Result res = SetNewMandant(_UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName, nMandantNr, nKanzlei, nBetriebNr,
                sBeschr ?? "", maxKontoLenght, mandSync, _autoUserRights);
            if (res != CUserContext.Result.SUCCESSFUL)
                return (int)res < 0 ? (int)res : -1;

            if (_StapelManager != null)
            {
                foreach (CStack stack in _StapelManager.ItemCollection.OfType<CStack>().ToList())
                    _StapelManager.Remove(stack);
                _StapelManager.LoadStacksInitial();
                CStack std = _StapelManager.GetStandardStackFromCurrentMandant();
                if (std != null)
                    _StapelManager.ActiveStackUid = std.Guid;
            }
            return 0;
        }

        /// <summary>Switches the client without description (maxKontoLenght -1: account length unchanged).</summary>
        public int SetMandant(int nMandantNr, int nKanzlei, int nBetriebNr, int maxKontoLenght)
        {
            return SetMandant(nMandantNr, nKanzlei, nBetriebNr, "", true, maxKontoLenght);
        }

        /// <summary>Sets the booking period of the current stack and keeps it with the stack.</summary>
        public virtual void SetBUPeriode(string strBUPeriode)
        {
            CStack stack = _StapelManager?.GetCurrentStack();
            if (stack != null)
                stack.SetBUPeriode(strBUPeriode, true);
        }

        /// <summary>Sets the booking period of the current stack from month and year ("MMYYYY").</summary>
        public virtual void SetBUPeriode(int month, int year)
        {
            CStack stack = _StapelManager?.GetCurrentStack();
            if (stack != null)
                stack.SetBUPeriode(string.Format("{0:00}{1:0000}", month, year), true);
        }

        #endregion

        #region Stacks

        /// <summary>True when there is no current stack or it holds nothing.</summary>
        protected bool IsCurrentStackEmpty()
        {
            CStack stack = _StapelManager?.GetCurrentStack();
            return stack == null || stack.ItemCollection.Count == 0;
        }

        /// <summary>Container kinds of auto jobs (JSJobInfo.AUTO_JOB_CONTAINER_TYPE).</summary>
        protected static class JobContainerTyp
        {
            /// <summary>The job works on a whole folder.</summary>
            public const int Folder = (int)Dralalio.UAServiceLib.AutoJobContainerType.acFolder;
        }

        /// <summary>The user's blank page options (size limit, automatic removal) for the scanner.</summary>
        protected void GetScanOptions()
        {
            UAScan.LenBlankPages = _UserContext.Data.LEERDOK;
            UAScan.AutoRemoveBlanks = _UserContext.Data.LEERDOK_AUTO;
        }

        /// <summary>Brackets the handling of a document selection of the stack manager (_bActiveChanging meanwhile).</summary>
        protected void BeginDocumentSelection(object sender)
        {
            _bActiveChanging = true;
        }

        protected void EndDocumentSelection(object sender)
        {
            _bActiveChanging = false;
        }

        /// <summary>
        /// The input mask saved the index data of a document (KI_Learn): when the document is booked
        /// on a creditor account whose learning is switched on (KI_ENABLED, shown as KI_LEARN_ON in
        /// the account list), the full text of its pages is learned as an example of that creditor
        /// in the client's creditor classifier (UDKreditorClassifyIndex), the way a document's
        /// folder is learned (CCapUDDocument.UpdateClassifier).
        /// </summary>
        protected virtual void KI_LearnTrigger(string sHeftID)
        {
            CCapUDDocument doc = _StapelManager?.GetDocumentFromID(sHeftID);
            if (doc == null || _MandantenContext == null)
                return;
            CMandantContextData mand = _MandantenContext.Data;
            UDDocIndex index = new UDDocIndex(_SystemContext);
            index.LoadFromDB(_SystemContext, sHeftID);
            if (index.Sys_bu_MainRow == null || index.Sys_bu_MainRow.IsKONTONull())
                return;
            UAManagement.Fibu.PersonenKontoInfo pk;
            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                pk = UAManagement.Fibu.PersonenKonto.GetById(mand.MandantNr, mand.Kanzlei, (int)_SystemContext.Data.Fibu, mand.GlbBetriebNr,
                    index.Sys_bu_MainRow.KONTO, (int)FibuKontoTables.Kreditoren, con, false);
            }
            if (pk == null || pk.Error != null || pk.SA != 2 || !pk.KI_ENABLED)
                return;

            // the page texts without the position part of the OCR files
            System.Text.StringBuilder sbText = new System.Text.StringBuilder();
            foreach (CPage page in doc.ItemCollection.OfType<CPage>())
            {
                UA_BYTEFILE file = page.FullTextFile?.GetFile();
                if (file == null || file.FileBytes == null)
                    continue;
                string sText = System.Text.Encoding.Default.GetString(file.FileBytes);
                int nMark = sText.IndexOf(":::::~~~~~S2D~~~~~:::::", StringComparison.Ordinal);
                sbText.Append(nMark > 0 ? sText.Substring(0, nMark) : sText);
            }
            if (sbText.Length == 0)
                return;

            common_cs.Classification.ClassifierIndex classifier = mand.UDKreditorClassifyIndex;
            common_cs.Classification.KreditorClassifier.AddNewKreditorCategory(pk, classifier);
            classifier.Update(classifier.CreateDataInstance(sbText.ToString(), common_cs.Classification.TERM_CREATION_MODUS.SINGLE_DOC_TERM),
                common_cs.Classification.KreditorClassifier.GetKreditorCategoryName(pk), _SystemContext.Data.ClassifierSettings.MinSupportTValue, 0.8, 10, false);
        }

        #endregion

        #region OCR view

        /// <summary>
        /// Redraws the marks of the text search in the view: the previous marks go, every hit on
        /// the page shown is marked, the current one in the selection colour and zoomed to.
        /// </summary>
        protected virtual void OnUpdateOCRViewSingleDocView(OCRSearchContext ctx, IDocTextHighlighter highlighter)
        {
            ctx.ViewIsDirty = false;
            if (highlighter == null)
                return;
            highlighter.DeleteHighlightedText();
            for (int i = 0; i < ctx.Hits.Count; i++)
            {
                System.Drawing.Rectangle r = ctx.Hits[i];
                highlighter.HighlightArea(_OCRViewController.HeftID, _OCRViewController.PageUID, ctx.SearchText, r.X, r.Y, r.Width, r.Height, i == ctx.CurHit, i == ctx.CurHit);
            }
        }

        #endregion

        #region Document camera (Sceye)

        /// <summary>
        /// The document camera control. Set before sign-in it is hooked up at start; a new control
        /// replaces the old one, null detaches it.
        /// </summary>
        public SceyeCtrl SceyeCtrl
        {
            get { return _SceyeCtrl; }
            set
            {
                if (_SceyeCtrl == value)
                    return;
                if (_SceyeCtrl != null)
                    UnregisterScyeCtrl();
                _SceyeCtrl = value;
                if (_SceyeCtrl != null && SuccessfullRegistered)
                    RegisterScyeCtrl();
            }
        }

        protected void RegisterScyeCtrl()
        {
            if (!_SceyeCtrl.SuccessfullRegistered)
                _SceyeCtrl.SetContext(Modul, _SystemContext, _UserContext, _MandantenContext);
            _SceyeCtrl.NewScan -= SceyeCtrl_NewScan;
            _SceyeCtrl.NewScan += SceyeCtrl_NewScan;
        }

        protected void UnregisterScyeCtrl()
        {
            if (_SceyeCtrl == null)
                return;
            _SceyeCtrl.NewScan -= SceyeCtrl_NewScan;
            _SceyeCtrl = null;
        }

        /// <summary>
        /// A picture taken with the camera: as a page it goes to the end of the active document,
        /// as a document (or with no active document) into the current stack. The camera's
        /// temporary file is not kept.
        /// </summary>
        private void SceyeCtrl_NewScan(object sender, FileEventArgs e)
        {
            if (e?.fi == null || !e.fi.Exists || _StapelManager == null)
                return;
            var files = new List<string> { e.fi.FullName };

            CCapUDDocument doc = e.Dest == ScanDestination.Page ? _StapelManager.GetDocumentFromID(_StapelManager.ActiveDocumentUid) : null;
            if (doc != null)
            {
                List<string> errors = null;
                doc.AddFile(files, false, ref errors, null);
                try { e.fi.Delete(); } catch (IOException) { }
                return;
            }

            CStack stack = _StapelManager.GetCurrentStack();
            if (stack != null)
                stack.AddFile(files, false, true);
        }

        #endregion

        #region File watcher

        /// <summary>
        /// A new file in a watched directory: it is kept in the watch list of its directory (the
        /// document manager shows that list).
        /// </summary>
        protected virtual void Data_WatcherFileCreated(object sender, FileSystemEventArgs e)
        {
            string dir = Path.GetDirectoryName(e.FullPath);
            Dictionary<string, List<string>> dic = _Watcher?.DicWatchFiles;
            if (dic == null)
                return;
            if (!dic.ContainsKey(dir))
                dic[dir] = new List<string>();
            if (!dic[dir].Contains(e.FullPath))
                dic[dir].Add(e.FullPath);
        }

        /// <summary>
        /// Lets the user add a directory to watch for the current client (DlgAddUeDir checks the
        /// entry); the watcher keeps it in SYS_UEDIRS and watches it from then on.
        /// </summary>
        public virtual void DirectoryWatcherDlg()
        {
            if (_Watcher == null)
                return;
            using (var dlg = new UACommonDlg.DlgAddUeDir(_Watcher))
            {
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                UADirWatcher.Status status = _Watcher.AddDir(dlg.Dir, dlg.Description, dlg.AutoImport);
                if (status != UADirWatcher.Status.OK)
                    _SystemContext.Resources.MessageBox.Show(string.Format("Das Verzeichnis '{0}' konnte nicht überwacht werden ({1}).", dlg.Dir, status),
                        "Überwachungsverzeichnis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                if (_Watcher != null)
                {
                    _Watcher.FileCreated -= Data_WatcherFileCreated;
                    _Watcher.Dispose();
                    _Watcher = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
