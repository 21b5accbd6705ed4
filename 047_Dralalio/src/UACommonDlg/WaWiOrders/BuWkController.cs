/*
 * Connects two bookkeeping grids and a document viewer to the state logic in the base class. Each
 * view event calls a base-class operation that changes the shared BuWkStateContext and returns
 * VIEW_STATE flags, and UpdateViews then rebuilds only the flagged views. SetNewDocument replaces
 * the state context and starts a background search index build, which GetSearchDocIndex can block
 * on through an AutoResetEvent. UnregisteAll detaches the handlers and drops the grid references,
 * so the grids are not used after it.
 */
using common_cs;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Dralalio.Context;
using UAManagement.Wawi;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using System.Threading.Tasks;

namespace Dralalio.UACommonDlg.WaWiOrders
{
  public class BuWkController : BuWkControllerBase
  {
    #region Member

    private IBuWkGrid _GridViewAll = null;
    private IBuWkGrid _GridViewDoc = null;
    private IBuWkDocViewer _DocView = null;
    /// <summary>
    /// Token source of the index build in progress; each new document cancels the previous source
    /// and creates a fresh one.
    /// </summary>
    private CancellationTokenSource _IndexCreationCancel;
    /// <summary>
    /// State passed to every base-class call; SetNewDocument swaps in a new object rather than
    /// changing this one.
    /// </summary>
    private BuWkStateContext _StateContext = new BuWkStateContext();
    private Dralalio.UACommonDlg.Wawi.BuWkModul _BuWkModul = null;
    /// <summary>
    /// True only while _DocMan.ShowPage runs, so a SetNewPage call arriving during it updates state
    /// but skips UpdateViews.
    /// </summary>
    private bool _SelectionPageChanging = false;
    /// <summary>
    /// Starts unsignaled; reset before each index build and set when that build ends, throws or is
    /// cancelled, releasing GetSearchDocIndex waiters.
    /// </summary>
    private AutoResetEvent _IndexCreationWaitHandle = new AutoResetEvent(false);


    #endregion


    #region Constructor

    public BuWkController(CSystemContext systemContext
      , IBuWkGrid gridViewDoc
      , IBuWkGrid gridViewAll
      , IBuWkDocViewer docView
      , IBuWkDocManager docManager
      , string defSyncPath
      , string sHeftID
      , int nMandNr
      , int nKanzlei
      , int nBetriebNr
      , Dralalio.UACommonDlg.Wawi.BuWkModul orderCtrl
      )
      : base(systemContext, docManager, defSyncPath)
    {
      _GridViewAll = gridViewAll;
      _BuWkModul   = orderCtrl;

      _GridViewAll.UpdateDataRequested     += _GridViewAll_UpdateDataRequested;
      _GridViewAll.AutoDocLinkRequested    += _GridViewAll_AutoDocLinkRequested;
      _GridViewAll.LinkDataRequested       += _GridViewAll_LinkDataRequested;
      _GridViewAll.SelectionChanged        += _GridViewAll_SelectionChanged;
      _GridViewAll.MarkNavigationChanged   += _GridViewAll_MarkNavigationChanged;

      _GridViewDoc = gridViewDoc;

      _GridViewDoc.UpdateDataRequested     += _GridViewDoc_UpdateDataRequested;
      _GridViewDoc.UnlinkDataRequested     += _GridViewDoc_UnlinkDataRequested;
      _GridViewDoc.SelectionChanged        += _GridViewDoc_SelectionChanged;
      _GridViewDoc.MarkModusChanged        += _GridViewDoc_MarkModusChanged;
      _GridViewDoc.MarkNavigationChanged   += _GridViewDoc_MarkNavigationChanged;
      _GridViewDoc.CreateBU_Split          += _GridViewDoc_CreateBU_Split;

      _DocView = docView;
      // Initial state is seeded only when a heft id is given; nBetriebNr is not stored here.
      if (!string.IsNullOrEmpty(sHeftID))
      {
        _StateContext.SelectedHeftUID = sHeftID;
        _StateContext.MandNr = nMandNr;
        _StateContext.Kanzlei = nKanzlei;
      }
      _DocView.InvalidView        += _DocView_InvalidView;
      _DocView.SplitAreaMarked    += _DocView_SplitAreaMarked;
    }

    void _GridViewDoc_CreateBU_Split(object sender, EventArgs e)
    {
      // Reads the user's StrKuerzel through the module context, so _BuWkModul must be set and its
      // Context must be a BaseModulContext or the cast throws.
      VIEW_STATE state = CreateSplitEntriesFromBuWk_WithClearUserItems(_StateContext, false, "", ((BaseModulContext)_BuWkModul.Context).UserContext.Data.StrKuerzel);
      UpdateViews(state);
    }


    void _GridViewAll_MarkNavigationChanged(object sender, NavigationArgs e)
    {
      OnMarkNavigationChanged(e.NaviAction, _StateContext);
    }

    void _GridViewDoc_MarkNavigationChanged(object sender, NavigationArgs e)
    {
      OnMarkNavigationChanged(e.NaviAction, _StateContext);
    }

    /// <summary>
    /// Both grids route mark navigation here, so either grid moves the same shared mark state.
    /// </summary>
    private void OnMarkNavigationChanged(NAVIGATION_TYPE newAction, BuWkStateContext state)
    {
      VIEW_STATE viewState = ChangeMarkNavigationState(newAction, state);
      UpdateViews(viewState);
    }

    private void UpdatePageSelection(BuWkStateContext state)
    {
      // Without a selected page UID nothing is shown and the guard flag is left unchanged.
      if (!string.IsNullOrEmpty(state.SelectedPageUID))
      {
        _SelectionPageChanging = true;
        _DocMan.ShowPage(state.SelectedHeftUID, state.SelectedPageUID);
        _SelectionPageChanging = false;
      }
    }

    void _GridViewDoc_MarkModusChanged(object sender, ImageMarkModusArgs e)
    {
      ChangeMarkModusState(e.MarkModus, _StateContext);
    }


    /// <summary>
    /// _DocView keeps its reference after its handlers are removed; only the two grid fields are
    /// set to null.
    /// </summary>
    public void UnregisteAll()
    {
      _DocView.InvalidView       -= _DocView_InvalidView;
      _DocView.SplitAreaMarked   -= _DocView_SplitAreaMarked;

      _GridViewDoc.CreateBU_Split      -= _GridViewDoc_CreateBU_Split;

      _GridViewAll.UpdateDataRequested  -= _GridViewAll_UpdateDataRequested;
      _GridViewAll.AutoDocLinkRequested -= _GridViewAll_AutoDocLinkRequested;
      _GridViewAll.LinkDataRequested    -= _GridViewAll_LinkDataRequested;
      _GridViewAll.SelectionChanged     -= _GridViewAll_SelectionChanged;
      _GridViewAll.MarkNavigationChanged -= _GridViewAll_MarkNavigationChanged;
      _GridViewAll = null;

      _GridViewDoc.UpdateDataRequested     -= _GridViewDoc_UpdateDataRequested;
      _GridViewDoc.UnlinkDataRequested     -= _GridViewDoc_UnlinkDataRequested;
      _GridViewDoc.SelectionChanged        -= _GridViewDoc_SelectionChanged;
      _GridViewDoc.MarkModusChanged        -= _GridViewDoc_MarkModusChanged;
      _GridViewDoc.MarkNavigationChanged   -= _GridViewDoc_MarkNavigationChanged;
      _GridViewDoc = null;

    }


    void _GridViewDoc_UnlinkDataRequested(object sender, SelectedWKArgs e)
    {
      VIEW_STATE state = UnlinkWkFromDoc(e.Selected_WK_UIDs, _StateContext);
      UpdateViews(state);
    }

    /// <summary>
    /// Each flag is tested on its own, so one result can trigger several refreshes in this order;
    /// for example INVALID_DOC_VIEW combined with INVALID_GRID_VIEW_DOC rebuilds the viewer model
    /// and then the document grid. The index refresh also builds a doc view model.
    /// </summary>
    protected void UpdateViews(VIEW_STATE viewState)
    {
      if (viewState.IsFlagIncluded(VIEW_STATE.INVALID_SELECTED_PAGE))
      {
        UpdatePageSelection(_StateContext);
      }
      if (viewState.IsFlagIncluded(VIEW_STATE.INVALID_DOC_VIEW))
      {
        Update_DocView(GetDocViewModel(_StateContext));
      }
      if (viewState.IsFlagIncluded(VIEW_STATE.INVALID_GRID_VIEW_ALL))
      {
        Update_GridViewAll(GetGridViewAllModel(_StateContext));
      }
      if (viewState.IsFlagIncluded(VIEW_STATE.INVALID_GRID_VIEW_DOC))
      {
        Update_GridViewDoc(GetGridViewDocModel(_StateContext));
      }
      if (viewState.IsFlagIncluded(VIEW_STATE.INVALID_DOC_INDEX))
      {
        Update_IndexViews(GetDocViewModel(_StateContext));
      }
    }

    void _GridViewDoc_UpdateDataRequested(object sender, EventArgs e)
    {
      // With no document selected the document grid has nothing to show, so the refresh is
      // skipped.
      if (string.IsNullOrEmpty(_StateContext.SelectedHeftUID)) return;
      UpdateViews(VIEW_STATE.INVALID_GRID_VIEW_DOC);
    }


    void _GridViewDoc_SelectionChanged(object sender, SelectedWKArgs e)
    {
      // Only a selection of exactly one row changes state; empty, null or multi-row selections are
      // ignored.
      if (e.Selected_WK_UIDs != null && e.Selected_WK_UIDs.Length == 1)
      {
        VIEW_STATE viewState = ChangeWkSelection(e.Selected_WK_UIDs[0], WK_SELECTION_SOURCE.BU_WK_DOC_GRID, _StateContext);
        UpdateViews(viewState);
      }
    }

    void _GridViewAll_SelectionChanged(object sender, SelectedWKArgs e)
    {
      if (e.Selected_WK_UIDs != null && e.Selected_WK_UIDs.Length == 1)
      {
        VIEW_STATE viewState = ChangeWkSelection(e.Selected_WK_UIDs[0], WK_SELECTION_SOURCE.BU_WK_ALL_GRID, _StateContext);
        UpdateViews(viewState);
      }
    }

    void _DocView_SplitAreaMarked(object sender, SplitAreaMarkedArgs e)
    {
      VIEW_STATE viewState = ChangeSplitArea(e.MarkedLocation, e.PageUID, _StateContext);
      UpdateViews(viewState);
    }


    void _DocView_InvalidView(object sender, EventArgs e)
    {
      UpdateViews(VIEW_STATE.INVALID_DOC_VIEW);
    }

    void _GridViewAll_LinkDataRequested(object sender, SelectedWKArgs e)
    {
      // A null selection is dropped here, but an empty array still reaches LinkWkToDoc.
      if (e.Selected_WK_UIDs == null) return;

       VIEW_STATE state = LinkWkToDoc(e.Selected_WK_UIDs, _StateContext);
       UpdateViews(state);
    }

    void _GridViewAll_AutoDocLinkRequested(object sender, AutoLinkArgs e)
    {
      VIEW_STATE state = AutoDocLink(e.OnlyMark, _StateContext);
      UpdateViews(state);
    }


    void _GridViewAll_UpdateDataRequested(object sender, FilterArgs e)
    {
      VIEW_STATE state = ChangeGridViewAllFilter(e, _StateContext);
      UpdateViews(state);
    }

    public void SetNewPage(string sPageUID)
    {
      // State is changed even while the guard flag is set; only the view refresh is suppressed.
      VIEW_STATE state = SetNewPage(sPageUID, _StateContext);
      if (_SelectionPageChanging) return;
      UpdateViews(state);
    }


    public void SetNewDocument(string sHeftUID, int nMandNr, int nBetriebNr, int nKanzlei,
                               DateTime dtStartDate, DateTime dtEndDate, WK_TYPE selectedType, string sSelectedWkType, long lnKreditor)
    {
      if (sHeftUID == null) lnKreditor = -2; //alle Kreditoren!

      VIEW_STATE state;
      // The returned context replaces _StateContext and the out flags decide which views
      // UpdateViews rebuilds.
      _StateContext = SetNewDocumentAndRebuildState(sHeftUID, nMandNr, nBetriebNr, nKanzlei, dtStartDate, dtEndDate
        , selectedType, sSelectedWkType, lnKreditor, out state, false);

      if (_BuWkModul != null)
      {
        _BuWkModul.BuWkViewAll.Kreditor = lnKreditor;
        // Both DateTime.MinValue and the fixed 1900 value are treated as having no end date, so
        // the picker falls back to the current time.
        if (dtEndDate != DateTime.MinValue && dtEndDate != new DateTime(1900, 1, 1))
        {
          _BuWkModul.BuWkViewAll.EndDatePicker.Value = dtEndDate;

        }
        else
        {
          _BuWkModul.BuWkViewAll.EndDatePicker.Value = DateTime.Now;
        }
        _BuWkModul.BuWkViewAll.StartDatePicker.Value = dtStartDate;
      }
      // The index is built in the background; UpdateViews runs at once without waiting for it.
      BuildSearchDocIndexAsync(sHeftUID, _StateContext);
      UpdateViews(state);
    }

    private void BuildSearchDocIndexAsync(string sHeftUID, BuWkStateContext stateContext)
    {
      if (_IndexCreationCancel != null) _IndexCreationCancel.Cancel(false);
      _IndexCreationCancel = new CancellationTokenSource();
      var cancelToken = _IndexCreationCancel.Token;
      // Full-text pages are extracted synchronously into a fresh GUID-named temp folder before the
      // task starts; the task deletes the folder after indexing.
      string sTmpDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      Directory.CreateDirectory(sTmpDir);
      var docPages = _DocMan.GetAllFulltextPages(sHeftUID, sTmpDir);
      // Reset before the task starts so a waiter that arrives now blocks until this build ends.
      _IndexCreationWaitHandle.Reset();
      // If the token is cancelled before the task body runs, the finally block never executes, so
      // the OnlyOnCanceled continuation sets the handle instead.
      Task.Factory.StartNew(() =>
      {
        try
        {
          var index = BuWkControllerBase.BuildDocSearchIndex(sHeftUID, docPages, cancelToken);
          Directory.Delete(sTmpDir, true);
          // Compares against the current _StateContext field, not the captured context, so an
          // index for a document that is no longer selected is discarded; the match is stored on
          // the captured context.
          if(index!=null && index.DocUID == _StateContext.SelectedHeftUID)
          stateContext.SelectedDocTermIndex = index;
        }
        finally
        {
          // Signals in every case where the body ran, including when BuildDocSearchIndex throws.
          _IndexCreationWaitHandle.Set();
        }
      }, cancelToken).ContinueWith(t => _IndexCreationWaitHandle.Set(), TaskContinuationOptions.OnlyOnCanceled);
    }

    public override DocSearchIndex GetSearchDocIndex(bool waitForCompleteCreation, BuWkStateContext state)
    {
      // Blocks only when no index exists yet and the caller asked to wait; both operands of the
      // non-short-circuit & are evaluated. Reads _StateContext, not the state argument.
      if (_StateContext.SelectedDocTermIndex == null & waitForCompleteCreation)
        _IndexCreationWaitHandle.WaitOne();

      return _StateContext.SelectedDocTermIndex;
    }


    public void Update_GridViewAll(BuWkModel[] models)
    {
      if (models == null) return;
      // The grid receives only each model's BuWkData, in model order.
      _GridViewAll.Update(models.Select(m => m.BuWkData).ToArray());
    }

    public void Update_GridViewDoc(BuWkModel[] models)
    {
      if (models == null) return;
      _GridViewDoc.Update(models.Select(s => s.BuWkData).ToArray());

      // Only the first model flagged Selected is reselected; its data must be a SysExtWeInfo or
      // the cast throws.
      var selectedModel = Array.Find(models, m => m.Selected);
      if (selectedModel != null)
        _GridViewDoc.SelectRow(new string[] { ((SysExtWeInfo)selectedModel.BuWkData).EXT_WE_ID });

      // Fired with false after a grid refresh; Update_IndexViews fires the same notification with
      // true.
      _DocMan.FireIndexChenged(_StateContext.SelectedHeftUID, false);
    }

    public void Update_DocView(BuWkViewerModel model)
    {
      if (model == null) return;
      _DocView.Update(model);
    }

    public void Update_IndexViews(BuWkViewerModel model)
    {
      // The model is checked for null but not otherwise used; only the heft UID is passed on.
      if (string.IsNullOrEmpty(_StateContext.SelectedHeftUID) || model == null) return;
      _DocMan.FireIndexChenged(_StateContext.SelectedHeftUID, true);
    }
    #endregion

  }
}
