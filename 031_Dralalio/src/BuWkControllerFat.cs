/*
 * Links a stack manager, a document viewer and a BuWkModul by wrapping an inner BuWkController and
 * feeding it whichever document is selected. When a document is chosen, its index is loaded from
 * the database. Its BELEGDATUM becomes the end of a date range. The start is the earliest unlinked
 * date for its KONTO, or for all accounts when KONTO is 0. Both the inner controller and the
 * module's views are then updated. Page and fulltext lookups go through the stack manager, and the
 * module's WE checked-state event is re-raised to this class's subscribers.
 */
using System;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using System.Collections.Generic;
using Dralalio;
using System.IO;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.Context;
using System.Windows.Forms;

namespace Dralalio
{
    public class BuWkControllerFat : IBuWkDocManager
    {
        #region private member

        private CStackManager _StapelManager;
        private UACommonDlg.WaWiOrders.BuWkController _Controller = null;
        private UACommonDlg.Wawi.BuWkModul _WkModul = null;
        private CMandantContext _MandContext;

        /// <summary>
        /// Set only by SetNewDocument. While it is null or empty, UpdateWECheckState leaves the
        /// view untouched.
        /// </summary>
        private string _SelectedDocUID;

        #endregion

        public event EventHandler<Dralalio.BuWkIndexChangedEventArgs> IndexChanged;

        public event EventHandler<DocWECheckedStateChanged> DocWECheckedStateChanged;

        public BuWkControllerFat(CMandantContext mandContext, 
            Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.UAAnnDocViewer docView, Dralalio.UACommonDlg.Wawi.BuWkModul orderCtrl,
            CStackManager stackManager)
        {
            _StapelManager = stackManager;
            _WkModul = orderCtrl;

            string strDocumentUID = string.Empty;

            // With an active document, its KONTO preselects the Kreditor filter and its UID goes
            // to the inner controller. Without one, Kreditor is 0 and an empty UID is passed. A
            // missing main row also gives 0.
            if (!string.IsNullOrEmpty(stackManager.ActiveDocumentUid))
            {
                strDocumentUID = stackManager.ActiveDocumentUid;

                var index = new Common.UDDocIndex(mandContext.Data.SystemContext);
                index.LoadFromDB(mandContext.Data.SystemContext, strDocumentUID);

                _WkModul.BuWkViewAll.Kreditor = index.Sys_bu_MainRow != null ? index.Sys_bu_MainRow.KONTO : 0;
            } else
            {
                _WkModul.BuWkViewAll.Kreditor = 0;
            }

            // Events from the document view are re-raised to this class's subscribers through
            // BuWkViewDoc_DocWECheckedStateChanged.
            _WkModul.BuWkViewDoc.DocWECheckedStateChanged += BuWkViewDoc_DocWECheckedStateChanged;

            _Controller = new UACommonDlg.WaWiOrders.BuWkController(mandContext.Data.SystemContext, 
                _WkModul.BuWkViewDoc,
                _WkModul.BuWkViewAll, docView, this,
                mandContext.Data.SystemContext.Data.DirectoryContext.DEF_SYNC,
                strDocumentUID,                //current opened document
                mandContext.Data.MandantNr, mandContext.Data.Kanzlei, mandContext.Data.GlbBetriebNr,
                orderCtrl);

            // Must be assigned before UpdateWECheckStateEnable runs, because that method reads
            // _MandContext.Data.
            _MandContext = mandContext;
            _MandContext.MandantChanged += _MandContext_MandantChanged;

            // No document is selected yet, so this only sets the enable flag; UpdateWECheckState
            // returns false.
            UpdateWECheckStateEnable();
        }

        private void _MandContext_MandantChanged(object sender, EventArgs e)
        {
            UpdateWECheckStateEnable();
        }


        private void BuWkViewDoc_DocWECheckedStateChanged(object sender, DocWECheckedStateChanged e)
        {
            if (DocWECheckedStateChanged != null)
            {
                DocWECheckedStateChanged.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Returns false when no document is selected. Otherwise it reloads the index and sets the
        /// initial state to true only if WE_CHECKED exists and equals "OK" exactly, since == is
        /// case-sensitive.
        /// </summary>
        public bool UpdateWECheckState()
        {
            if (string.IsNullOrEmpty(_SelectedDocUID))  { return false; }

            var index = new Common.UDDocIndex(_MandContext.Data.SystemContext);
            index.LoadFromDB(_MandContext.Data.SystemContext, _SelectedDocUID);

             _WkModul.BuWkViewDoc.WECheckStateInitial = index.IndexFields.ContainsKey("WE_CHECKED") && index.IndexFields["WE_CHECKED"] == "OK";

            return true;
        }

        /// <summary>
        /// Enable follows the mandant's WE_CHECKED required-field setting. The result of
        /// UpdateWECheckState is discarded, so this always returns true.
        /// </summary>
        public bool UpdateWECheckStateEnable()
        {
            _WkModul.BuWkViewDoc.WECheckStateEnabled = _MandContext.Data.PflichtFelder.WE_CHECKED;

            UpdateWECheckState();
            return true;
        }

        /// <summary>
        /// _StapelManager is null afterwards, so the page and fulltext methods must not be called
        /// after this.
        /// </summary>
        public void UnregisterAll()
        {
            _Controller.UnregisteAll();
            _StapelManager = null;
        }

        /// <summary>
        /// An empty UID clears the selection through the overload, with the same fixed early date
        /// at both ends, Kreditor -1 and total 0.
        /// </summary>
        public void SetNewDocument(string sDocUID)
        {
            if (string.IsNullOrEmpty(sDocUID))
            {
                SetNewDocument(null, new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), -1, 0.0);
                return;
            }

            var index = new Common.UDDocIndex(_MandContext.Data.SystemContext);
            index.LoadFromDB(_MandContext.Data.SystemContext, sDocUID);

            // Without a main row, the end stays DateTime.MinValue and the start stays at the fixed
            // early date.
            DateTime dtEndDate = DateTime.MinValue;
            DateTime dtStartDate = new DateTime(1900, 1, 1) ;

            if (index.Sys_bu_MainRow != null)
                dtEndDate = index.Sys_bu_MainRow.BELEGDATUM;

            // A nonzero KONTO, e.g. 70001, queries the earliest unlinked date for that Kreditor
            // only. KONTO 0 queries across all Kreditoren instead.
            if ((index.Sys_bu_MainRow != null) && (index.Sys_bu_MainRow.KONTO != 0))
            {
                // Each branch opens its own connection on ConnStrUD and disposes it after the
                // single query.
                using (var Connection = new System.Data.Odbc.OdbcConnection(_MandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    Connection.Open();
                    dtStartDate = UAManagement.Wawi.SysExtWe.GetSmallestUnlinkedDateForKreditor(index.Sys_bu_MainRow.KONTO, Connection);
                }
            }
            else if (index.Sys_bu_MainRow != null)
            {
                using (var Connection = new System.Data.Odbc.OdbcConnection(_MandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    Connection.Open();
                    dtStartDate = UAManagement.Wawi.SysExtWe.GetSmallestUnlinkedDateForAll(Connection);
                }
            }

            // Without a main row, the call passes Kreditor -1 and total 0.
            if (index.Sys_bu_MainRow == null)
            {
                SetNewDocument(sDocUID, dtEndDate, dtStartDate, -1, 0.0);
                return;
            }

            SetNewDocument(sDocUID, dtEndDate, dtStartDate, index.Sys_bu_MainRow.KONTO, index.Sys_bu_MainRow.BRUTTO);
        }




        /// <summary>
        /// The UID is stored first so that the UpdateWECheckState call at the end reads the newly
        /// selected document.
        /// </summary>
        public void SetNewDocument(string sHeftUID, DateTime dtEndDate, DateTime dtStartDate, long lnKreditor, double dUmsatz)
        {
            _SelectedDocUID = sHeftUID;

            _WkModul.BuWkViewAll.SelectedDocID = sHeftUID;
            _WkModul.BuWkViewDoc.SelectedDocUID = sHeftUID;

            // The total is shown unsigned, so a BRUTTO of -119.50 displays as 119.50.
            _WkModul.BuWkViewDoc.InvoiceTotalValue = Math.Abs(dUmsatz);

            // The owner type and text come from CmbOwner's current selection, with the value cast
            // to WK_TYPE.
            _Controller.SetNewDocument(sHeftUID, _MandContext.Data.MandantNr, _MandContext.Data.GlbBetriebNr, _MandContext.Data.Kanzlei, dtStartDate, dtEndDate, 
                                                (WK_TYPE)_WkModul.BuWkViewAll.CmbOwner.Value, _WkModul.BuWkViewAll.CmbOwner.Text, lnKreditor);

            UpdateWECheckState();
        }

        public void SetNewPage(string sPageUID)
        {
            _Controller.SetNewPage(sPageUID);
        }

        public PageFulltextInfo[] GetAllFulltextPages(string docUID, string sTmpDir)
        {
            // Returns null for an unknown document and an empty array for a document with no
            // usable pages.
            var doc = _StapelManager.GetDocumentFromID(docUID);
            if (doc == null) { return null; }

            var result = new List<PageFulltextInfo>();

            // Pages are visited from last to first, so results come out in reverse collection
            // order. Null pages, pages without a fulltext file and files that cannot be fetched
            // into sTmpDir are skipped.
            for (int i = doc.ItemCollection.Count - 1; i >= 0; i--)
            {
                var pg = (CPage)doc.ItemCollection[i];
                if (pg == null) { continue; }
                if (pg.FullTextFile == null) { continue; }
                var fi = pg.FullTextFile.GetFile(sTmpDir);

                if (fi == null) { continue; }
                PageFulltextInfo info = new PageFulltextInfo();
                info.UID = pg.Data.SYS_ID;
                info.Path = fi.FullName;

                result.Add(info);
            }
            return result.ToArray();
        }

        public string[] GetAllPages(string docUID)
        {
            var doc = _StapelManager.GetDocumentFromID(docUID);
            if (doc == null) { return null; }

            var result = new List<string>();

            // Uses the same reverse order as GetAllFulltextPages, but has no skipping.
            for (int i = doc.ItemCollection.Count - 1; i >= 0; i--)
            {
                var pg = (CPage)doc.ItemCollection[i];
                result.Add(pg.Data.SYS_ID);
            }

            return result.ToArray();
        }

        public void ShowPage(string docUID, string pageUID)
        {
            // Switches pages only within the active document. A request for any other document is
            // ignored without notice.
            if (_StapelManager.ActiveDocumentUid == docUID)
                _StapelManager.ActivePageUid = pageUID;
        }

        public PageFulltextInfo GetFulltextPage(string pageUID)
        {
            var pg = _StapelManager.GetPageFromID(pageUID);
            if (pg == null) { return null; }
            if (pg.FullTextFile == null) { return null; }
            // Uses the system temp directory, unlike GetAllFulltextPages, which takes the
            // directory from the caller.
            string tmpDir = Path.GetTempPath();
            var fi = pg.FullTextFile.GetFile(tmpDir);
            if (fi == null) { return null; }

            return new PageFulltextInfo() { UID = pg.Data.SYS_ID, Path = fi.FullName };
        }

        /// <summary>
        /// Raises IndexChanged with this instance as sender. It does nothing when there are no
        /// subscribers.
        /// </summary>
        public void FireIndexChenged(string docUID, bool bUpdateInputMask)
        {
            if (IndexChanged != null)
            {
                IndexChanged(this, new BuWkIndexChangedEventArgs(docUID, bUpdateInputMask));
            }
        }
    }
}
