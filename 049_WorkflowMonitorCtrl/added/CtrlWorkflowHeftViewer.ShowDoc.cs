// Rest of the partial class CtrlWorkflowHeftViewer (049/src): ShowDoc, which UAView calls when a
// workflow is chosen in the workflow monitor (MainView.SearchAndContainerWindows WorkflowMonitor_WorkflowSelected) and
// CtrlFullWorkflowMonitorView calls likewise; the first commit lacks it. Written from its callers and
// the members of the class: an archived workflow (DOC) shows its archive document in the archive
// viewer; a running workflow (FOLDER) loads its folder (GetFolder) and puts the page files under
// their own names (GetUniqueFileName) into the bundle viewer. False when nothing could be shown.
using System;
using System.IO;
using System.Linq;
using Dralalio.Context;
using Dralalio.UACommonUD;

namespace WorkflowMonitorCtrl
{
    public partial class CtrlWorkflowHeftViewer
    {
        public bool ShowDoc(WorkflowContainerInfo info)
        {
            lock (_lock)
            {
                Info = info;

                if (info.ContainerTyp == WorkflowContainerInfo.ContainerType.DOC)
                {
                    this.DocViewer.Visible = false;
                    this.docViewerArchiv.Visible = true;
                    _currentDocViewer = this.docViewerArchiv;
                    return !string.IsNullOrEmpty(info.CONTAINER_ID) && this.docViewerArchiv.ShowDoc(info.CONTAINER_ID);
                }

                this.docViewerArchiv.Visible = false;
                this.DocViewer.Visible = true;
                _currentDocViewer = this.DocViewer;

                CFolder folder = GetFolder(info);
                if (folder == null)
                    return false;

                this.DocViewer.Unload();
                this.DocViewer.CreateStaplingDirs(info.WF_ID, _usrContext.Data.StrKuerzel, "WorkflowMonitor");

                string sScratch = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(sScratch);
                bool bEditMode = this.DocViewer.IsEditMode;
                try
                {
                    // AddFile lists a file in the page bar only in edit mode.
                    this.DocViewer.IsEditMode = true;
                    foreach (CDocument doc in folder.ItemCollection.OfType<CDocument>())
                    {
                        foreach (CPage page in doc.ItemCollection.OfType<CPage>())
                        {
                            if (page.DocFile == null)
                                continue;
                            FileInfo fi = page.DocFile.GetFile(sScratch);
                            if (fi == null)
                                continue;

                            string sName = Path.GetFileName(page.DocFile.Data.DATEINAME ?? string.Empty);
                            if (string.IsNullOrEmpty(Path.GetExtension(sName)))
                                sName = fi.Name;
                            sName = GetUniqueFileName(sName, sScratch);
                            string sPath = Path.Combine(sScratch, sName);
                            if (!string.Equals(sPath, fi.FullName, StringComparison.Ordinal))
                                fi.MoveTo(sPath);

                            if (page.FullTextFile != null)
                            {
                                FileInfo fiText = page.FullTextFile.GetFile(this.DocViewer.StrTxtPath);
                                if (fiText != null)
                                {
                                    string sText = Path.Combine(this.DocViewer.StrTxtPath, Path.GetFileNameWithoutExtension(sName) + ".txt");
                                    if (File.Exists(sText))
                                        File.Delete(sText);
                                    fiText.MoveTo(sText);
                                }
                            }

                            this.DocViewer.AddFile(sPath);
                        }
                    }
                }
                finally
                {
                    this.DocViewer.IsEditMode = bEditMode;
                    try
                    {
                        Directory.Delete(sScratch, true);
                    }
                    catch (IOException)
                    {
                    }
                }

                return this.DocViewer.GetHeftungsBarDocCount() > 0;
            }
        }
    }
}
