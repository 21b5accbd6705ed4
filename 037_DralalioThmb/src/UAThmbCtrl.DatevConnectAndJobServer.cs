  /*
   * Lets the thumbnail tree control send its stack, its selected folders or its selected documents
   * to the connect export, run OCR, archiving and data extraction for them through the job server,
   * move selected pages onto the previous document, and delete empty folders. Selections come from
   * the m_dicSelected*Extra dictionaries, whose keys are IDs that _StackManager resolves to
   * folder, document or page objects. In the ADMIN module each job-server path first asks
   * CanMandantSendJob and stops with its error text when it refuses. After jobs are started, the
   * matching tree nodes are removed from the selection through ExcludeFromSelectCollection, and
   * per-item failures are gathered into one message box.
   */
  using common_cs;
  using Infragistics.Shared;
  using Infragistics.Win.UltraWinTree;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;
  using UAManagement;
  using UAManagement.Capture;
  using UAManagement.Jobs;
  using Dralalio.UACommonUD;
  using Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP;

  namespace Dralalio.Thmb
  {
    /// <summary>
    /// Implements the UAThmbCtrl control
    /// </summary>
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
      /// <summary>
      /// Runs the connect export for one container type. It resolves the current selection into
      /// folder or document lists, asks CdatevXMLExportSettings for a warning text plus a list of
      /// documents, and lets the user choose between the full export and that list. It then calls
      /// the matching Exp* method under a busy indicator and shows a summary built from the
      /// exporter's counters and log.
      /// </summary>
      private void ExportAsDatevConnect(Dralalio.Common.UAContainerType NodeType)
      {
        // A failed pre-check ends the export before any exporter is created or any dialog is
        // shown.
        if (!this.CheckBeforDocProcessing(NodeType))
        {
          return;
        }
        CExportDatevConnect cExportDatevConnect = new CExportDatevConnect(this._StackManager.ExternFibu, this._StackManager.MandantContext, true, null);
        List<Dralalio.UACommonUD.CFolder> list = new List<Dralalio.UACommonUD.CFolder>();
        // The folder list is only filled for the Folder type, and the document list only for the
        // Document type. For other types they stay empty and are passed as null below.
        if (NodeType == Dralalio.Common.UAContainerType.Folder)
        {
          foreach (UltraTreeNode value in this.m_dicSelectedFolderExtra.Values)
          {
            list.Add(this._StackManager.GetFolderFromID(value.Key));
          }
        }
        List<Dralalio.UACommonUD.CCapUDDocument> list2 = new List<Dralalio.UACommonUD.CCapUDDocument>();
        if (NodeType == Dralalio.Common.UAContainerType.Document)
        {
          foreach (UltraTreeNode value2 in this.m_dicSelectedDocumentsExtra.Values)
          {
            list2.Add(this._StackManager.GetDocumentFromID(value2.Key));
          }
        }
        // The accounting period string is split into two parts. An empty part becomes 0 in the
        // next call, and a part that is not numeric makes int.Parse throw.
        var valueTuple = Dralalio.UACommonUD.FileConnectors.Datev.XML.CdatevXMLExportSettings.GetMonthYearFromStrBuPeriod(this._StackManager.AktBUPeriode);
        string item = valueTuple.Item1;
        string item2 = valueTuple.Item2;
        // Only the argument that matches NodeType is non-null, so the warning lookup works on
        // exactly one of stack, folder list or document list. Item1 is the warning text and Item2
        // is a document list that the user can export instead.
        var valueTuple2 = Dralalio.UACommonUD.FileConnectors.Datev.XML.CdatevXMLExportSettings.GetDatevExportWarnTxt(this._StackManager.SystemContext.Data.GetBaseSystemContext(), (string.IsNullOrEmpty(item) ? 0 : int.Parse(item)), (string.IsNullOrEmpty(item2) ? 0 : int.Parse(item2)), (NodeType == Dralalio.Common.UAContainerType.Stack) ? this._stapel : null, (NodeType == Dralalio.Common.UAContainerType.Folder) ? list : null, (NodeType == Dralalio.Common.UAContainerType.Document) ? list2 : null);
        string item3 = valueTuple2.Item1;
        List<Dralalio.UACommonUD.CCapUDDocument> item4 = valueTuple2.Item2;
        // Without a warning the full selection is exported. With a warning the dialog decides:
        // Cancel aborts, otherwise GetExportAll picks the full set (true) or only item4 (false).
        bool flag = true;
        if (!string.IsNullOrEmpty(item3))
        {
          Dralalio.UACommonDlg.DlgExportDatevXmlWarn dlgExportDatevXmlWarn = new Dralalio.UACommonDlg.DlgExportDatevXmlWarn(this._StackManager.SystemContext.Data.GetBaseSystemContext(), item3, item4);
          if (dlgExportDatevXmlWarn.ShowDialog() == DialogResult.Cancel)
          {
            return;
          }
          flag = dlgExportDatevXmlWarn.GetExportAll();
        }
        base.Cursor = Cursors.WaitCursor;
        using (BusyIndicator.ShowDlgFuzzyWhileNotCancelled("Exportieren"))
        {
          // In each case flag true exports the whole stack, folder array or document array. Flag
          // false always falls back to ExpDocuments with the warning's document list.
          switch (NodeType)
          {
            case Dralalio.Common.UAContainerType.Stack:
              if (flag)
              {
                cExportDatevConnect.ExpStapel(this._stapel);
              }
              else
              {
                cExportDatevConnect.ExpDocuments(item4.ToArray());
              }
              break;
            case Dralalio.Common.UAContainerType.Folder:
              if (flag)
              {
                cExportDatevConnect.ExpFolders(list.ToArray());
              }
              else
              {
                cExportDatevConnect.ExpDocuments(item4.ToArray());
              }
              break;
            case Dralalio.Common.UAContainerType.Document:
              if (flag)
              {
                cExportDatevConnect.ExpDocuments(list2.ToArray());
              }
              else
              {
                cExportDatevConnect.ExpDocuments(item4.ToArray());
              }
              break;
          }
        }
        base.Cursor = Cursors.Default;
        // The exporter can suppress the standard summary, for example when it reported on its own.
        // Then nothing more is shown.
        if (!cExportDatevConnect.ShowStdExportMessage)
        {
          return;
        }
        // A zero count gets a fixed "nothing exported" text. Otherwise the text shows exported
        // versus to-be-exported counts, e.g. 3 of 5, and the dialog also carries GetLogMessages.
        if (cExportDatevConnect.ExportedDocCounter == 0)
        {
          common_cs.GUIControls.DetailMessageBox.ShowSizable(string.Format("Es wurden keine Heftungen exportiert!", Array.Empty<object>()), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, cExportDatevConnect.GetLogMessages(), false, 210, false, true);
        }
        else
        {
          common_cs.GUIControls.DetailMessageBox.ShowSizable(string.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert!", cExportDatevConnect.ExportedDocCounter, cExportDatevConnect.ToExportedDocCounter), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, cExportDatevConnect.GetLogMessages(), false, 210, false, true);
        }
      }
      /// <summary>
      /// Multi-selection folder entry. Like every export menu handler here, it opens the export
      /// only when the mandant setting DTVBD_EXP_CONNECT is on, and otherwise tells the user where
      /// to configure it.
      /// </summary>
      private void tsmiExportAsDatevConnect_Folder_Mult_Click(object sender, EventArgs e)
      {
        if (!this._StackManager.MandantContext.Data.DTVBD_EXP_CONNECT)
        {
          MessageBox.Show(string.Format("Der DATEVconnect-Export wurde nicht konfiguriert!\nBitte unter 'Einstellungen'->'DATEV Export' nachholen!", Array.Empty<object>()), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          this.ExportAsDatevConnect(Dralalio.Common.UAContainerType.Folder);
        }
      }
      /// <summary>
      /// Multi-selection document entry, gated on DTVBD_EXP_CONNECT in the same way.
      /// </summary>
      private void tsmiExportAsDatevConnect_Doc_Mult_Click(object sender, EventArgs e)
      {
        if (!this._StackManager.MandantContext.Data.DTVBD_EXP_CONNECT)
        {
          MessageBox.Show(string.Format("Der DATEVconnect-Export wurde nicht konfiguriert!\nBitte unter 'Einstellungen'->'DATEV Export' nachholen!", Array.Empty<object>()), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          this.ExportAsDatevConnect(Dralalio.Common.UAContainerType.Document);
        }
      }
      /// <summary>
      /// Exports the whole current stack (_stapel) when the connect export is configured.
      /// </summary>
      private void tsmiExportAsDatevConnect_Stack_Click(object sender, EventArgs e)
      {
        if (!this._StackManager.MandantContext.Data.DTVBD_EXP_CONNECT)
        {
          MessageBox.Show(string.Format("Der DATEVconnect-Export wurde nicht konfiguriert!\nBitte unter 'Einstellungen'->'DATEV Export' nachholen!", Array.Empty<object>()), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          this.ExportAsDatevConnect(Dralalio.Common.UAContainerType.Stack);
        }
      }
      /// <summary>
      /// Single-selection folder entry. It leads to the same Folder export as the multi-selection
      /// handler, so the selected-folder dictionary decides what is exported.
      /// </summary>
      private void tsmiExportAsDatevConnect_Folder_Click(object sender, EventArgs e)
      {
        if (!this._StackManager.MandantContext.Data.DTVBD_EXP_CONNECT)
        {
          MessageBox.Show(string.Format("Der DATEVconnect-Export wurde nicht konfiguriert!\nBitte unter 'Einstellungen'->'DATEV Export' nachholen!", Array.Empty<object>()), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          this.ExportAsDatevConnect(Dralalio.Common.UAContainerType.Folder);
        }
      }
      /// <summary>
      /// Single-selection document entry, equivalent to the multi-selection document handler.
      /// </summary>
      private void tsmiExportAsDatevConnect_Doc_Click(object sender, EventArgs e)
      {
        if (!this._StackManager.MandantContext.Data.DTVBD_EXP_CONNECT)
        {
          MessageBox.Show(string.Format("Der DATEVconnect-Export wurde nicht konfiguriert!\nBitte unter 'Einstellungen'->'DATEV Export' nachholen!", Array.Empty<object>()), "DATEVconnect-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          this.ExportAsDatevConnect(Dralalio.Common.UAContainerType.Document);
        }
      }
      /// <summary>
      /// Asks the stack manager to remove empty folders from the current stack, identified by its
      /// Guid.
      /// </summary>
      private void tsmiDelEmptyFoulder_Click(object sender, EventArgs e)
      {
        BoolResult boolResult = this._StackManager.DeleteEmptyFoldersFromStack(this._stapel.Guid);
        // A message appears only when the result converts to true yet still carries an Error, so
        // partial errors are reported. A result that converts to false produces no message here.
        if (BoolResult.ToBool(boolResult) && boolResult.Error != null)
        {
          MessageBox.Show(string.Format("Beim Löschen von leeren Mappen ist mindestens ein Fehler aufgetreten." + Environment.NewLine + "{0}", boolResult.Error.ErrorMsg), "Leere Mappen löschen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      private void tsmiAppendSelectedToPreviousDoc_Page_Click(object sender, EventArgs e)
      {
        this.AppendSelectedToPreviousDoc();
      }
      private void tsmiAppendSelectedToPreviousDoc_Page_Mult_Click(object sender, EventArgs e)
      {
        this.AppendSelectedToPreviousDoc();
      }
      /// <summary>
      /// Moves the selected pages onto the preceding document after a Yes/No confirmation. The
      /// stack manager validates the selection and returns the target document, the source document
      /// and the pages. The confirmation text counts the pages, warns about renewed archiving or
      /// export, and says when the source document will be deleted.
      /// </summary>
      private void AppendSelectedToPreviousDoc()
      {
        // Nothing happens without selected pages, so the stack manager is never called with an
        // empty ID list.
        if (this.m_dicSelectedPagesExtra.Count <= 0)
        {
          return;
        }
        // flag means archive internally and flag2 means export externally. They start as true and
        // false. The ADMIN and UC modules replace them with their own system settings, and in
        // ADMIN a mandant DMS setting may override the export flag when
        // AllowOverwriteGlobalSettings is set.
        bool flag = true;
        bool flag2 = false;
        if (base.Modul == common_cs.UniarchModul.ADMIN)
        {
          flag = ((BaseModulContext)base.Context).SystemContext.Data.ArchiveIntern;
          flag2 = ((BaseModulContext)base.Context).SystemContext.Data.ArchiveExtern;
          if (base.Context.MandantContext.Data.DmsSettings != null && base.Context.MandantContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
          {
            flag2 = base.Context.MandantContext.Data.DmsSettings.AllowExport;
          }
        }
        if (base.Modul == common_cs.UniarchModul.UC)
        {
          flag = ((BaseModulContext)base.Context).SystemContext.Data.ArchiveInternUC;
          flag2 = ((BaseModulContext)base.Context).SystemContext.Data.ArchiveExternUC;
        }
        // Whatever the module, export also needs the user's CanDMSExport right.
        flag2 = flag2 && ((BaseModulContext)base.Context).UserContext.Data.CanDMSExport;
        CCapUDDocument cCapUDDocument = null;
        CCapUDDocument cCapUDDocument2 = null;
        CPage[] array2 = null;
        // Besides the check result, the call fills the target document (cCapUDDocument), the
        // source document (cCapUDDocument2) and the pages to move. These three values are only
        // read when the check succeeds.
        BoolResult boolResult = this._StackManager.CheckPageSelection4AppendDocPagesToPreviousDoc(Enumerable.ToArray<string>(this.m_dicSelectedPagesExtra.Keys), out cCapUDDocument, out cCapUDDocument2, out array2);
        if (BoolResult.ToBool(boolResult))
        {
          // Singular text for one page; with 4 pages it becomes the plural text with the count 4.
          string text = "Es wird 1 Seite verschoben. ";
          if (this.m_dicSelectedPagesExtra.Count > 1)
          {
            text = string.Format("Es werden {0} Seiten verschoben. ", this.m_dicSelectedPagesExtra.Count);
          }
          string text2 = "";
          // If either document is already archived or exported (accounting or DMS), the user is told
          // both will be archived and/or exported again.
          if (((CDocument)cCapUDDocument).DocumentState.ArchivingState == Dralalio.UACommonUD.ArchivingState.ARCHIVED || ((CDocument)cCapUDDocument).DocumentState.ExportingState == Dralalio.UACommonUD.ExportingState.FIBU_EXPORTED || ((CDocument)cCapUDDocument).DocumentState.ExportingState == Dralalio.UACommonUD.ExportingState.DMS_EXPORTED || ((CDocument)cCapUDDocument2).DocumentState.ArchivingState == Dralalio.UACommonUD.ArchivingState.ARCHIVED || ((CDocument)cCapUDDocument2).DocumentState.ExportingState == Dralalio.UACommonUD.ExportingState.FIBU_EXPORTED || ((CDocument)cCapUDDocument2).DocumentState.ExportingState == Dralalio.UACommonUD.ExportingState.DMS_EXPORTED)
          {
            // The verb part follows the flags: true/false gives "archiviert", and true/true gives
            // "archiviert und exportiert".
            text2 = string.Format("Die betroffenen Heftungen werden erneut {0}{1}{2}. ", flag ? "archiviert" : "", (flag && flag2) ? " und " : "", flag2 ? "exportiert" : "");
          }
          string text3 = "";
          // When every item of the source document is selected, e.g. 3 selected pages of a 3-page
          // source, the source document will be deleted.
          if (((IList<object>)((CDocument)cCapUDDocument2).ItemCollection).Count == this.m_dicSelectedPagesExtra.Count)
          {
            text3 = "Die Quellheftung wird gelöscht. ";
            // When the source document is deleted, the re-archive or re-export warning is kept
            // only if the target document is itself archived or exported. A warning caused only by the source is
            // dropped.
            if (((CDocument)cCapUDDocument).DocumentState.ArchivingState != Dralalio.UACommonUD.ArchivingState.ARCHIVED && ((CDocument)cCapUDDocument).DocumentState.ExportingState != Dralalio.UACommonUD.ExportingState.FIBU_EXPORTED && ((CDocument)cCapUDDocument).DocumentState.ExportingState != Dralalio.UACommonUD.ExportingState.DMS_EXPORTED)
            {
              text2 = "";
            }
          }
          // Newline is used twice through placeholder {3}, which puts an empty line before the
          // question.
          string text4 = string.Format("{0}{1}{2}{3}{3}Möchten Sie trotzdem fortfahren?", new object[]
          {
            text,
            text2,
            text3,
            Environment.NewLine
          });
          // No is the default button, so pressing Enter does not move pages.
          DialogResult dialogResult = MessageBox.Show(this, text4, "An vorhergehende Heftung anhängen", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
          // The tree selection is cleared whatever the user answers.
          this.ThmbTree.SelectedNodes.Clear();
          if (dialogResult == DialogResult.Yes)
          {
            // Only on Yes is the check result replaced by the result of the actual append. On No
            // the earlier successful result stays, so no error box follows.
            boolResult = this._StackManager.AppendDocPagesToPreviousDoc(cCapUDDocument, cCapUDDocument2, array2);
          }
        }
        // An error message appears for a failed check or a failed append, but only when the result
        // carries an Error object.
        if (!BoolResult.ToBool(boolResult) && boolResult.Error != null)
        {
          MessageBox.Show(string.Format(string.Concat(new string[]
          {
            "Die Seitenauswahl konnte nicht an die vorherige Heftung anehängt werden. ",
            Environment.NewLine,
            "{0}"
          }), boolResult.Error.ErrorMsg), "An vorhergehende Heftung anhängen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      private void tsbAppendSelectedToPreviousDoc_Click(object sender, EventArgs e)
      {
        this.AppendSelectedToPreviousDoc();
      }
      /// <summary>
      /// Tells whether the current page selection could be appended. The &amp;&amp; skips the stack
      /// manager call when no page is selected.
      /// </summary>
      private bool CheckSelection4AppendSelectedToPreviousDoc()
      {
        return this.m_dicSelectedPagesExtra.Count > 0 && this._StackManager.CheckPageSelection4AppendDocPagesToPreviousDoc(this.m_dicSelectedPagesExtra.Keys.ToArray<string>());
      }
      private void tsmiToAnalyseJobSrv_Folder_Click(object sender, EventArgs e)
      {
        this.AnalyseWithJobs(Dralalio.Common.UAContainerType.Folder);
      }
      private void tsmiDoOcrJobSrv_Folder_Click(object sender, EventArgs e)
      {
        this.DoOcrWithJobs(Dralalio.Common.UAContainerType.Folder);
      }
      /// <summary>
      /// Starts OCR jobs for folders. In the ADMIN module the mandant must first be allowed to send
      /// jobs. Stack sends every folder of the current stack. Folder sends the selected folders
      /// that resolve to objects. Other types do nothing.
      /// </summary>
      private void DoOcrWithJobs(Dralalio.Common.UAContainerType nodeType)
      {
        if (((BaseModulContext)base.Context).Modul == common_cs.UniarchModul.ADMIN)
        {
          BoolResult boolResult = this.CanMandantSendJob();
          if (!boolResult.Result)
          {
            // Error may be null, in which case the box shows no text.
            MessageBox.Show(boolResult.Error?.ErrorMsg, "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
        }
        if (nodeType != Dralalio.Common.UAContainerType.Folder)
        {
          switch (nodeType)
          {
            case Dralalio.Common.UAContainerType.Stack:
              // Each stack item is cast with 'as' to CFolder before its Guid is read.
              this.DoOCRFolderThroughJobSrv((from f in this._stapel.ItemCollection
                                             select (f as Dralalio.UACommonUD.CFolder).Guid).ToArray<string>());
              break;
          }
        }
        else
        {
          List<Dralalio.UACommonUD.CFolder> list = new List<Dralalio.UACommonUD.CFolder>();
          foreach (KeyValuePair<string, UltraTreeNode> keyValuePair in this.m_dicSelectedFolderExtra)
          {
            Dralalio.UACommonUD.CFolder folderFromID = this._StackManager.GetFolderFromID(keyValuePair.Key);
            // Selected IDs that no longer resolve to a folder are skipped rather than sent.
            if (folderFromID != null)
            {
              list.Add(folderFromID);
            }
          }
          this.DoOCRFolderThroughJobSrv((from f in list
                                         select f.Guid).ToArray<string>());
        }
      }
      /// <summary>
      /// Starts one OCR job per folder ID on the current stack. A failure for one folder is
      /// recorded and the loop goes on, so every ID is tried once.
      /// </summary>
      private void DoOCRFolderThroughJobSrv(string[] strFolderIDsArr)
      {
        string str = "";
        StringBuilder stringBuilder = new StringBuilder();
        List<string> list = new List<string>();
        for (int i = 0; i < strFolderIDsArr.Length; i++)
        {
          str = strFolderIDsArr[i];
          try
          {
            KeyValuePair<string, string> keyValuePair = ((CStack)this._stapel).StartAutoJobFunktion(str, NodeType.MAPPE, AutoJobType.AUTOMATIC_JOBSRV_OCR);
            // StartAutoJobFunktion reports failure as the key "FEHLER" with the message as value.
            // Throwing here sends that case into the same catch as real exceptions, so both end up
            // in one error list.
            if (keyValuePair.Key != "FEHLER")
            {
              list.Add(str);
            }
            else
            {
              throw new Exception(keyValuePair.Value);
            }
          }
          catch (Exception ex)
          {
            stringBuilder.AppendLine(string.Format(" MappeGuId:{0} Fehler:{1}{2}", strFolderIDsArr[i], Environment.NewLine, ex.Message));
          }
        }
        // This call receives every folder ID passed in, whether or not its job started.
        this.ExcludeFromSelectCollection(strFolderIDsArr);
        // All collected errors are shown together in one box after the loop.
        if (stringBuilder.Length > 0)
        {
          MessageBox.Show(this, string.Format("Fehler beim DoOCRFolderThroughJobSrv." + Environment.NewLine + "{0}", stringBuilder.ToString()));
        }
      }
      private void tsmiDoArchiveJobSrv_Doc_Click(object sender, EventArgs e)
      {
        this.DoArchiveWithJobs(Dralalio.Common.UAContainerType.Document);
      }
      /// <summary>
      /// Sends documents to the job server for archiving. For Stack and Folder a document qualifies
      /// when its signal light is GREEN, it has no WORKING_JOB_ID and DocIsFiltered does not hide
      /// it. For explicitly selected documents only GREEN is required.
      /// </summary>
      private void DoArchiveWithJobs(Dralalio.Common.UAContainerType nodeType)
      {
        if (((BaseModulContext)base.Context).Modul == common_cs.UniarchModul.ADMIN)
        {
          BoolResult boolResult = this.CanMandantSendJob();
          if (!boolResult.Result)
          {
            MessageBox.Show(boolResult.Error?.ErrorMsg, "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
        }
        List<Dralalio.UACommonUD.CCapUDDocument> list = new List<Dralalio.UACommonUD.CCapUDDocument>();
        switch (nodeType)
        {
          case Dralalio.Common.UAContainerType.Stack:
            foreach (Dralalio.UACommonUD.CFolder folder in this._stapel.ItemCollection)
            {
              // Null entries in the stack's item collection are skipped.
              if (folder != null)
              {
                foreach (Dralalio.UACommonUD.CCapUDDocument cCapUDDocument in folder.ItemCollection)
                {
                  if (cCapUDDocument.SignalLightState == Dralalio.UACommonUD.ThumbSLightState.GREEN && string.IsNullOrEmpty(cCapUDDocument.WORKING_JOB_ID) && !this.DocIsFiltered(cCapUDDocument))
                  {
                    list.Add(cCapUDDocument);
                  }
                }
              }
            }
            break;
          case Dralalio.Common.UAContainerType.Folder:
            foreach (KeyValuePair<string, UltraTreeNode> keyValuePair in this.m_dicSelectedFolderExtra)
            {
              Dralalio.UACommonUD.CFolder folderFromID = this._StackManager.GetFolderFromID(keyValuePair.Key);
              if (folderFromID != null)
              {
                foreach (Dralalio.UACommonUD.CCapUDDocument cCapUDDocument2 in folderFromID.ItemCollection)
                {
                  if (cCapUDDocument2.SignalLightState == Dralalio.UACommonUD.ThumbSLightState.GREEN && string.IsNullOrEmpty(cCapUDDocument2.WORKING_JOB_ID) && !this.DocIsFiltered(cCapUDDocument2))
                  {
                    list.Add(cCapUDDocument2);
                  }
                }
              }
            }
            break;
          case Dralalio.Common.UAContainerType.Document:
            foreach (KeyValuePair<string, UltraTreeNode> keyValuePair in this.m_dicSelectedDocumentsExtra)
            {
              Dralalio.UACommonUD.CCapUDDocument documentFromID = this._StackManager.GetDocumentFromID(keyValuePair.Key);
              if (documentFromID != null && documentFromID.SignalLightState == Dralalio.UACommonUD.ThumbSLightState.GREEN)
              {
                list.Add(documentFromID);
              }
            }
            break;
        }
        // When no document qualifies, the user is told that nothing was archived and no job call
        // is made.
        if (list.Count > 0)
        {
          this.DoDocExtFunctionThroughJobSrv((from f in list
                                              select f.Guid).ToArray<string>(), AutoJobType.AUTOMATIC_JOBSRV_ARCHIVE);
          return;
        }
        MessageBox.Show(this, "Es wurden keine Heftungen archiviert!", "Archivierung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      /// <summary>
      /// Starts one job of the given type per document ID on the current stack. Documents whose job
      /// started are removed from the tree selection, and failures are collected and shown in one
      /// box that names the job type.
      /// </summary>
      private void DoDocExtFunctionThroughJobSrv(string[] strDocIDsArr, AutoJobType jobType)
      {
        // A null array returns silently. An empty array runs no loop and reaches
        // ExcludeFromSelectCollection with zero IDs.
        if (strDocIDsArr == null)
        {
          return;
        }
        // For the ADMIN module the permission check runs here too, so callers that already checked
        // ask a second time.
        if (((BaseModulContext)base.Context).Modul == common_cs.UniarchModul.ADMIN)
        {
          BoolResult boolResult = this.CanMandantSendJob();
          if (!boolResult.Result)
          {
            MessageBox.Show(boolResult.Error?.ErrorMsg, "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
        }
        string text = "";
        StringBuilder stringBuilder = new StringBuilder();
        List<string> list = new List<string>();
        for (int i = 0; i < strDocIDsArr.Length; i++)
        {
          try
          {
            // The ID is stored before the call so the catch block can name the document that
            // failed.
            text = strDocIDsArr[i];
            KeyValuePair<string, string> keyValuePair = this._stapel.StartAutoJobFunktion(text, NodeType.HEFTUNG, jobType);
            if (keyValuePair.Key != "FEHLER")
            {
              list.Add(text);
            }
            else
            {
              throw new Exception(keyValuePair.Value);
            }
          }
          catch (Exception ex)
          {
            stringBuilder.AppendLine(string.Format(" DokumentGUID:{0} Fehler:{1}{2}", text, Environment.NewLine, ex.Message));
          }
        }
        // Only successfully started documents leave the selection. Failed ones stay selected.
        this.ExcludeFromSelectCollection(list.ToArray());
        if (stringBuilder.Length > 0)
        {
          MessageBox.Show(this, string.Format("DoDocExtFunctionThroughJobSrv AutoJobType: {0}." + Environment.NewLine + "{1}", jobType.ToString(), stringBuilder.ToString()));
        }
      }
      /// <summary>
      /// Removes the given node keys from the tree's selection. With exactly one ID the whole
      /// selection is cleared instead of filtering by key.
      /// </summary>
      private void ExcludeFromSelectCollection(string[] strNodeIDsArr)
      {
        if (strNodeIDsArr.Length == 1)
        {
          this.ThmbTree.SelectedNodes.Clear();
          return;
        }
        // The selected nodes are copied into an array first, so the list that is edited is
        // separate from the tree's collection.
        UltraTreeNode[] array = new UltraTreeNode[((DisposableObjectCollectionBase)this.ThmbTree.SelectedNodes).Count];
        this.ThmbTree.SelectedNodes.CopyTo(array, 0);
        List<UltraTreeNode> list = array.ToList<UltraTreeNode>();
        // The walk runs backwards so RemoveAt does not shift the indices of entries not yet
        // checked. For example, with nodes A, B, C and IDs {A, C}, C goes at index 2 and then A at
        // index 0, leaving B.
        for (int i = list.Count - 1; i >= 0; i--)
        {
          if (Enumerable.Contains<string>(strNodeIDsArr, ((KeyedSubObjectBase)list[i]).Key))
          {
            list.RemoveAt(i);
          }
        }
        // The remaining nodes are put back through AddRange with the flag set to true.
        this.ThmbTree.SelectedNodes.AddRange(list, true);
      }
      private void tsmiDatenextraktionJobSrv_Doc_Click(object sender, EventArgs e)
      {
        this.DoDataextractionWithJobs(Dralalio.Common.UAContainerType.Document);
      }
      /// <summary>
      /// Sends documents to the job server for data extraction. A document qualifies when its
      /// GesperrtStatus is NONE or UNLOCKED. For Stack and Folder it must also have no
      /// WORKING_JOB_ID and must not be hidden by DocIsFiltered. The ADMIN permission check happens
      /// in DoDocExtFunctionThroughJobSrv.
      /// </summary>
      private void DoDataextractionWithJobs(Dralalio.Common.UAContainerType nodeType)
      {
        List<Dralalio.UACommonUD.CCapUDDocument> list = new List<Dralalio.UACommonUD.CCapUDDocument>();
        switch (nodeType)
        {
          case Dralalio.Common.UAContainerType.Stack:
            foreach (Dralalio.UACommonUD.CFolder folder in this._stapel.ItemCollection)
            {
              if (folder != null)
              {
                foreach (Dralalio.UACommonUD.CCapUDDocument cCapUDDocument in folder.ItemCollection)
                {
                  if (cCapUDDocument.GesperrtStatus == Dralalio.UACommonUD.EditingState.NONE || cCapUDDocument.GesperrtStatus == Dralalio.UACommonUD.EditingState.UNLOCKED)
                  {
                    if (string.IsNullOrEmpty(cCapUDDocument.WORKING_JOB_ID) && !this.DocIsFiltered(cCapUDDocument))
                    {
                      list.Add(cCapUDDocument);
                    }
                  }
                }
              }
            }
            break;
          case Dralalio.Common.UAContainerType.Folder:
            foreach (KeyValuePair<string, UltraTreeNode> keyValuePair in this.m_dicSelectedFolderExtra)
            {
              Dralalio.UACommonUD.CFolder folderFromID = this._StackManager.GetFolderFromID(keyValuePair.Key);
              if (folderFromID != null)
              {
                foreach (Dralalio.UACommonUD.CCapUDDocument cCapUDDocument2 in folderFromID.ItemCollection)
                {
                  if (cCapUDDocument2.GesperrtStatus == Dralalio.UACommonUD.EditingState.NONE || cCapUDDocument2.GesperrtStatus == Dralalio.UACommonUD.EditingState.UNLOCKED)
                  {
                    if (string.IsNullOrEmpty(cCapUDDocument2.WORKING_JOB_ID) && !this.DocIsFiltered(cCapUDDocument2))
                    {
                      list.Add(cCapUDDocument2);
                    }
                  }
                }
              }
            }
            break;
          case Dralalio.Common.UAContainerType.Document:
            foreach (KeyValuePair<string, UltraTreeNode> keyValuePair in this.m_dicSelectedDocumentsExtra)
            {
              Dralalio.UACommonUD.CCapUDDocument documentFromID = this._StackManager.GetDocumentFromID(keyValuePair.Key);
              // Explicitly selected documents are only checked for resolving and for their lock
              // state.
              if (documentFromID != null && (documentFromID.GesperrtStatus == Dralalio.UACommonUD.EditingState.NONE || documentFromID.GesperrtStatus == Dralalio.UACommonUD.EditingState.UNLOCKED))
              {
                list.Add(documentFromID);
              }
            }
            break;
        }
        // With an empty list the user gets a "nothing sent" message instead of a job call.
        if (list.Count > 0)
        {
          this.DoDocExtFunctionThroughJobSrv((from f in list
                                              select f.Guid).ToArray<string>(), AutoJobType.AUTOMATIC_JOBSRV_DATAEXTRACTION);
          return;
        }
        MessageBox.Show(this, "Es wurden keine Heftungen verschickt!", "Datenextraktion über JobServer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      /// <summary>
      /// Cancels the job context menu when no tree node lies under ptMouseDownOrig, the point where
      /// the mouse was pressed, so the menu opens only over a node.
      /// </summary>
      private void CmsJOB_WORKING_Opening(object sender, CancelEventArgs e)
      {
        UltraTreeNode uiElement = this.ThmbTree.GetNodeFromPoint(this.ptMouseDownOrig);
        if (uiElement == null)
        {
          e.Cancel = true;
          return;
        }
      }
    }
  }
