/*
 * Exposes HTTP endpoints under api/cap/wawi that drive a BuWkControllerBase and read or change
 * records over ODBC. Most POST actions build a fresh BuWkControllerBase through GetBuWkController
 * and pass it the request's Value and Context. They cast the controller's enum result to an int
 * code and hand the same Context object back in a WawiResponseBase, so this class keeps no
 * controller between requests. The other actions open their own ODBC connection from the global
 * MachineSettings connection string. They call static SysExtWe or BuWk helpers, or run SQL against
 * SYS_USER_PREF, and wrap the outcome in an ObservableResult; most of them turn exceptions into
 * HTTP 500.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Web.Http;
using UAManagement;
using UAManagement.Context;
using UAManagement.Wawi;
using UAWebCommon.DocAccess;
using UAWebCommon.Exceptions;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using Dralalio.UACommonDlg.WaWiOrders;
using UAWebCaptureService.Models.Wareneingang;

namespace IxlaRio.Controller {

    /// <summary>
    /// Every action inherits the api/cap/wawi prefix, and the Authorize attribute rejects callers
    /// outside the members role before any action body runs.
    /// </summary>
    [RoutePrefix("api/cap/wawi")]
    [Authorize(Roles = "members")]
    public class WawiController : ApiController {

        #region member functions
        /// <summary>
        /// Builds the controller that every controller-backed action uses. It reads the system
        /// parameter WK_BU_FELDNAME over a short-lived ODBC connection and passes its string value
        /// on as idxUmsatz. The connection is closed before the controller is constructed, so the
        /// controller receives only that string, a new ControllerServiceDocManager, the global
        /// BaseSystemContext and an empty string.
        /// </summary>
        private BuWkControllerBase GetBuWkController() {
            string idxUmsatz;
            ControllerServiceDocManager docManager = new ControllerServiceDocManager();
            using (var con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD)) {
                con.Open();

                // LoadSysPara fills all three of these by ref, but only the string value is used
                // afterwards; option and flag are discarded.
                int? option = 0;
                string flag = "";
                string idxUmsatzValue = "";

                // When LoadSysPara reports failure, the value is reset explicitly, so anything it
                // may have written into the ref string is not used.
                if (!CBaseContext.LoadSysPara("WK_BU_FELDNAME", ref option, ref idxUmsatzValue, ref flag, con)) {
                    idxUmsatzValue = "";
                }
                idxUmsatz = idxUmsatzValue;
            }

            return new BuWkControllerBase(MachineSettings.GetGlobalSettings().BaseSystemContext, idxUmsatz, docManager, "");
        }
        #endregion member functions


        #region WebApi functions
        [HttpPost]
        [Route("SetNewPage")]
        public WawiResponseBase SetNewPage(WawiRequest<string> pageUID) {
            // The controller's enum result becomes the numeric response code, and the request's
            // Context object is returned alongside it.
            int retVal = (int)GetBuWkController().SetNewPage(pageUID.Value, pageUID.Context);
            return new WawiResponseBase(pageUID.Context, retVal);
        }

        /// <summary>
        /// Unlike the POST actions, this one takes plain query parameters, and the dates arrive as
        /// dd.MM.yyyy strings rather than DateTime values.
        /// </summary>
        [HttpGet]
        [Route("SetNewDocumentAndRebuildState")]
        public WawiResponseBase SetNewDocumentAndRebuildState(
            string sHeftUID,
            int nMandNr,
            int nBetriebNr,
            int nKanzlei,
            string dtStartDate,
            string dtEndDate,
            int selectedType,
            string sSelectedWkType,
            int lnKreditor) {

            // These fixed defaults apply only when the matching parameter is null or empty.
            DateTime startDate = new DateTime(1980, 1, 1);
            DateTime endDate = new DateTime(2020, 1, 1);

            // TryParseExact with a null provider uses the current culture and accepts only day,
            // month and four-digit year separated by dots. A non-empty string that does not match
            // leaves DateTime.MinValue in startDate instead of the default, and no error reaches
            // the client.
            if (dtStartDate != null && dtStartDate.Length > 0) {
                DateTime.TryParseExact(dtStartDate, "dd.MM.yyyy", null, DateTimeStyles.None, out startDate);
            }

            if (dtEndDate != null && dtEndDate.Length > 0) {
                DateTime.TryParseExact(dtEndDate, "dd.MM.yyyy", null, DateTimeStyles.None, out endDate);
            }

            // The controller reports the view state through this out parameter, and it becomes the
            // response code. The controller's return value goes in as the first constructor
            // argument, and selectedType is cast to WK_TYPE without any range check.
            BuWkControllerBase.VIEW_STATE viewState;
            return new WawiResponseBase(GetBuWkController().SetNewDocumentAndRebuildState(
                sHeftUID,
                nMandNr,
                nBetriebNr,
                nKanzlei,
                startDate,
                endDate,
                (WK_TYPE)selectedType,
                sSelectedWkType,
                lnKreditor,
                out viewState,
                true), (int)viewState);
        }

        [HttpPost]
        [Route("ChangeMarkNavigationState")]
        public WawiResponseBase ChangeMarkNavigationState(WawiRequest<NavigationArgs> newAction) {
            // Only NaviAction is taken from the NavigationArgs; the Context goes along so the
            // controller can act on the client's state.
            int retVal = (int)GetBuWkController().ChangeMarkNavigationState(newAction.Value.NaviAction, newAction.Context);
            return new WawiResponseBase(newAction.Context, retVal);
        }

        [HttpPost]
        [Route("ChangeMarkModusState")]
        public WawiResponseBase ChangeMarkModusState(WawiRequest<ImageMarkModusArgs> newMarkModus) {
            // ChangeMarkModusState's return value is ignored, and this action always answers with
            // code 0.
            GetBuWkController().ChangeMarkModusState(newMarkModus.Value.MarkModus, newMarkModus.Context);
            return new WawiResponseBase(newMarkModus.Context, 0);
        }

        [HttpPost]
        [Route("UnlinkWkFromDoc")]
        public WawiResponseBase UnlinkWkFromDoc(WawiRequest<SelectedWKArgs> selected_WK_UIDs) {
            // The whole Selected_WK_UIDs collection is forwarded, whereas the two
            // ChangeWkSelection actions pass on only its first entry.
            int retVal = (int)GetBuWkController().UnlinkWkFromDoc(selected_WK_UIDs.Value.Selected_WK_UIDs, selected_WK_UIDs.Context);
            return new WawiResponseBase(selected_WK_UIDs.Context, retVal);
        }

        [HttpPost]
        [Route("CreateSplitEntriesFromBuWk")]
        public WawiResponseBase CreateSplitEntriesFromBuWk(WawiRequest<string> sWF_ID) {
            // The request's Value string is forwarded together with a fixed true flag and the
            // authenticated user's name taken from the request principal.
            int retVal = (int)GetBuWkController().CreateSplitEntriesFromBuWk(sWF_ID.Context, true, sWF_ID.Value, User.Identity.Name);
            return new WawiResponseBase(sWF_ID.Context, retVal);
        }

        [HttpPost]
        [Route("CreateSplitEntriesFromBuWkWithClearUserItems")]
        public WawiResponseBase CreateSplitEntriesFromBuWkWithClearUserItems(WawiRequest<string> sWF_ID) {
            // Same argument shape as CreateSplitEntriesFromBuWk, but it calls the controller's
            // _WithClearUserItems variant.
            int retVal = (int)GetBuWkController().CreateSplitEntriesFromBuWk_WithClearUserItems(sWF_ID.Context, true, sWF_ID.Value, User.Identity.Name);
            return new WawiResponseBase(sWF_ID.Context, retVal);
        }

        [HttpPost]
        [Route("ChangeWkSelectionGridViewDoc")]
        public WawiResponseBase ChangeWkSelectionGridViewDoc(WawiRequest<SelectedWKArgs> selectionChangedArgs) {
            // Only the first selected UID is passed, tagged with GRID_DOC as the selection source;
            // ChangeWkSelectionGridViewAll differs only in passing GRID_ALL.
            int retVal = (int)GetBuWkController().ChangeWkSelection(selectionChangedArgs.Value.Selected_WK_UIDs[0], BuWkControllerBase.WK_SELECTION_SOURCE.GRID_DOC, selectionChangedArgs.Context);
            return new WawiResponseBase(selectionChangedArgs.Context, retVal);
        }

        [HttpPost]
        [Route("ChangeWkSelectionGridViewAll")]
        public WawiResponseBase ChangeWkSelectionGridViewAll(WawiRequest<SelectedWKArgs> selectionChangedArgs) {
            int retVal = (int)GetBuWkController().ChangeWkSelection(selectionChangedArgs.Value.Selected_WK_UIDs[0], BuWkControllerBase.WK_SELECTION_SOURCE.GRID_ALL, selectionChangedArgs.Context);
            return new WawiResponseBase(selectionChangedArgs.Context, retVal);
        }

        [HttpPost]
        [Route("ChangeSplitArea")]
        public WawiResponseBase ChangeSplitArea(WawiRequest<SplitAreaMarkedArgs> splitAreaMarked) {
            // The marked location and the UID of the page it was marked on are forwarded together.
            int retVal = (int)GetBuWkController().ChangeSplitArea(splitAreaMarked.Value.MarkedLocation, splitAreaMarked.Value.PageUID, splitAreaMarked.Context);
            return new WawiResponseBase(splitAreaMarked.Context, retVal);
        }

        [HttpPost]
        [Route("AutoDocLink")]
        public WawiResponseBase AutoDocLink(WawiRequest<AutoLinkArgs> autoDocLinkRequested) {
            // OnlyMark is the only value taken from AutoLinkArgs.
            int retVal = (int)GetBuWkController().AutoDocLink(autoDocLinkRequested.Value.OnlyMark, autoDocLinkRequested.Context);
            return new WawiResponseBase(autoDocLinkRequested.Context, retVal);
        }

        [HttpPost]
        [Route("LinkWkToDoc")]
        public WawiResponseBase LinkWkToDoc(WawiRequest<SelectedWKArgs> linkDataRequested) {
            // Counterpart of UnlinkWkFromDoc: it forwards the full list of selected UIDs to be
            // linked.
            int retVal = (int)GetBuWkController().LinkWkToDoc(linkDataRequested.Value.Selected_WK_UIDs, linkDataRequested.Context);
            return new WawiResponseBase(linkDataRequested.Context, retVal);
        }

        [HttpPost]
        [Route("GetGridViewDocData")]
        public WawiResponse<BuWkModel[]> GetGridViewDocData(WawiRequestBase request) {
            // Any exception from the controller is caught and answered with an empty array and
            // code 0. The client therefore gets the same response as for a grid that really has no
            // rows.
            try {
                BuWkModel[] dataModel = GetBuWkController().GetGridViewDocModel(request.Context);
                return new WawiResponse<BuWkModel[]>(request.Context, dataModel, 0);
            } catch (Exception) {
                return new WawiResponse<BuWkModel[]>(request.Context, new BuWkModel[] { }, 0);
            }
        }

        [HttpPost]
        [Route("GetGridViewAllData")]
        public WawiResponse<BuWkModel[]> GetGridViewAllData(WawiRequestBase request) {
            // Same catch-all handling as GetGridViewDocData, applied to the all-entries grid.
            try {
                BuWkModel[] dataModel = GetBuWkController().GetGridViewAllModel(request.Context);
                return new WawiResponse<BuWkModel[]>(request.Context, dataModel, 0);
            } catch (Exception) {
                return new WawiResponse<BuWkModel[]>(request.Context, new BuWkModel[] { }, 0);
            }
        }

        [HttpPost]
        [Route("GetDocViewModel")]
        public WawiResponse<BuWkViewerModelNg> GetDocViewModel(WawiRequestBase request) {
            // A null view model is swapped for an empty one so that the HighlightItems check below
            // can run without a null reference.
            BuWkViewerModel docViewModel = GetBuWkController().GetDocViewModel(request.Context);
            if ((object)docViewModel == null) {
                docViewModel = new BuWkViewerModel();
            }
            BuWkViewerModelNg docViewModelNg = new BuWkViewerModelNg();

            // ViewModel is set on the Ng model only inside this branch. Without highlight items,
            // the response carries a BuWkViewerModelNg whose ViewModel and HighlightAnnotations
            // are not assigned here.
            if (docViewModel.HighlightItems != null &&
                docViewModel.HighlightItems.Length > 0) {
                string hefUID = request.Context.SelectedHeftUID;
                // Keeps only the items whose PageUID equals the client's SelectedPageUID. For
                // example, items on pages P1, P2 and P1 with P1 selected leave two items, and that
                // filtered array replaces the original in the view model.
                HighlightItem[] currentItems =  docViewModel.HighlightItems
                    .Where(item => item.PageUID == request.Context.SelectedPageUID)
                    .ToArray();
                if (currentItems != null) {

                    docViewModel.HighlightItems = currentItems;
                    docViewModelNg.ViewModel = docViewModel;

                    // Document access is resolved for the selected Heft UID using the current user
                    // and the value from OAuthSettings.GetSecretIDBase64. When none comes back,
                    // the filtered view model is still sent, just without annotations.
                    WebDocAccess docAccess = WebDocAccess.GetWFWebDocAccess(User, hefUID, OAuthSettings.GetSecretIDBase64());
                    if ((object)docAccess != null) {
                        AnnotationDescriptor desc = new AnnotationDescriptor();
                        // Annotations are built from the same filtered items and for the same
                        // page, so ViewModel and HighlightAnnotations describe one page.
                        docViewModelNg.HighlightAnnotations =
                            docAccess.CreateHighlightAnnotations(request.Context.SelectedPageUID, currentItems);
                    }
                }
            }

            return new WawiResponse<BuWkViewerModelNg>(request.Context, docViewModelNg, 0);
        }

        [HttpPost]
        [Route("ChangeGridViewAllFilter")]
        public WawiResponseBase ChangeGridViewAllFilter(WawiRequest<FilterArgs> filter) {
            // The whole FilterArgs value is forwarded, and the controller's result becomes the
            // response code.
            int retVal = (int)GetBuWkController().ChangeGridViewAllFilter(filter.Value, filter.Context);
            return new WawiResponseBase(filter.Context, retVal);
        }

        /// <summary>
        /// lnKreditor above -1 queries one Kreditor, while -1 or anything lower queries all
        /// entries. There is no try/catch here, so an exception from the connection or query leaves
        /// this action unhandled and Web API produces the error response.
        /// </summary>
        [HttpGet]
        [Route("GetSmallestUnlinkedDateTime")]
        public IHttpActionResult GetSmallestUnlinkedDateTime(long lnKreditor) {
            var observableResult = new ObservableResult<DateTime>(true);

            using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD)) {
                con.Open();

                DateTime retVal;
                if (lnKreditor > -1) {
                    retVal = SysExtWe.GetSmallestUnlinkedDateForKreditor(lnKreditor, con);
                }
                else {
                    retVal = SysExtWe.GetSmallestUnlinkedDateForAll(con);
                }
                observableResult.ResultObject = retVal;
                observableResult.Error = null;
            }

            return Ok(observableResult);
        }

        [HttpGet]
        [Route("splitextweentry")]
        public IHttpActionResult SplitExtWeEntry(string sExtWeID, double dCuttedValue) {

            // Which meaning the constructor's true argument carries is decided inside
            // ObservableResult. When no entry matches sExtWeID, the result goes back exactly as
            // constructed.
            var observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    // The entry is loaded first, because SplitEntry works on the full SysExtWeInfo
                    // rather than on the ID.
                    SysExtWeInfo oSysExtWeInfo = SysExtWe.GetByID(sExtWeID, con);

                    if ((object)oSysExtWeInfo != null) {

                        observableResult.ResultObject = true;
                        observableResult.Error = null;

                        // ResultObject is true when the entry exists and SplitEntry succeeds, and
                        // false when its BoolResult reports failure. SplitEntry's own Error is not
                        // copied, so Error stays null either way.
                        if (!SysExtWe.SplitEntry(oSysExtWeInfo, dCuttedValue, con).Result) {
                            observableResult.ResultObject = false;
                            observableResult.Error = null;
                        }
                    }
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpGet]
        [Route("checkintegrity")]
        public IHttpActionResult CheckWaWiIntegrity(string sHeftID) {

            var observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    // Sum of the linked entries for this Heft, which is checked below against the
                    // Umsatz index field of the same Heft.
                    double dPriceSum = BuWk.GetTotalPriceOfLinkedWeByHeftID(sHeftID, con);

                    // The index collection is loaded through the IExtendedDocIndex interface, and
                    // only the Umsatz field of its DocIndex is read afterwards.
                    CapIndexCollection oCapIndexCollection = new CapIndexCollection(
                        oBaseSystemContext,
                        sHeftID,
                        false,
                        false,
                        false,
                        false,
                        false,
                        true,
                        false,
                        false,
                        false);

                    if ((object)oCapIndexCollection != null) {

                        ((IExtendedDocIndex)oCapIndexCollection).Load();

                        if (((IExtendedDocIndex)oCapIndexCollection).IsLoaded) {

                            string sUmsatz = oCapIndexCollection.DocIndex.GetIndexField("Umsatz");
                            if (!string.IsNullOrWhiteSpace(sUmsatz)) {
                                double lnUmsatz = -1;
                                // TryParse uses the current culture and sets lnUmsatz to 0 on
                                // failure, so a value that cannot be parsed is compared against a
                                // band around zero.
                                double.TryParse(sUmsatz, out lnUmsatz);
                                // The sign of Umsatz is dropped and a tolerance of 0.02 is applied
                                // on both sides. For example, Umsatz -150.00 gives the range
                                // 149.98 to 150.02, so a sum of 150.01 passes and 150.05 fails.
                                double lnUmsatzAbs = Math.Abs(lnUmsatz);
                                double lnMaxDelta = lnUmsatzAbs + 0.02;
                                double lnMinDelta = lnUmsatzAbs - 0.02;
                                if (dPriceSum > lnMaxDelta || dPriceSum < lnMinDelta ) {
                                    // A sum outside the tolerance band yields false with no error,
                                    // which is how the client can tell a mismatch apart from the
                                    // two failure cases below.
                                    observableResult.ResultObject = false;
                                    observableResult.Error = null;
                                }
                                else {
                                    observableResult.ResultObject = true;
                                    observableResult.Error = null;
                                }
                            }
                            else {
                                // A blank Umsatz field yields false together with an error message
                                // naming the Heft.
                                observableResult.ResultObject = false;
                                observableResult.Error = new CManageError("Es konnte kein Umsatz für die Heftung '" + sHeftID + "' ermittelt werden");
                            }
                        }
                        else {
                            // An index that fails to load also yields false, with its own error
                            // message.
                            observableResult.ResultObject = false;
                            observableResult.Error = new CManageError("Der Index für die Heftung '" + sHeftID + "' konnte nicht geladen werden.");
                        }
                    }
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpPost]
        [Route("resetsplitextweentry")]
        public IHttpActionResult ResetSplitExtWeEntry(SysExtWeInfo sysExtWeInfo) {

            var observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    // The posted SysExtWeInfo is passed straight to ResetSplitEntry without
                    // reloading it from the database, and its BoolResult is copied field by field.
                    BoolResult boolResult = SysExtWe.ResetSplitEntry(sysExtWeInfo, con);
                    observableResult.Error = boolResult.Error;
                    observableResult.ResultObject = boolResult.Result;
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpPost]
        [Route("correctbuwkentry")]
        public IHttpActionResult CorrectBuWkEntry(BuWkCorrectEntryRequestInfo requestInfo) {

            var observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    // The request's integer codes are cast to BuWk's CORRECTION_REASON and
                    // CORRECTION_TYPE enums without range checks. The amounts, remark, WK_ID and
                    // MENGE_ART pass through unchanged.
                    BoolResult boolResult = BuWk.CorrectDoubleValueWe(
                        (BuWk.CORRECTION_REASON)requestInfo.CORRECTION_REASON,
                        (BuWk.CORRECTION_TYPE)requestInfo.CORRECTION_TYPE,
                        requestInfo.NETTO,
                        requestInfo.BRUTTO,
                        requestInfo.MWST,
                        requestInfo.ANMERKUNG,
                        requestInfo.WK_ID,
                        requestInfo.MENGE_ART,
                        con);
                    observableResult.Error = boolResult.Error;
                    observableResult.ResultObject = boolResult.Result;
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpPost]
        [Route("resetbuwkcorrectionentries")]
        public IHttpActionResult ResetBuWkCorrectionEntries(BuWkResetCorrectionRequestInfo requestInfo) {

            var observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    // Corrections of one type are reset for every ID in WK_IDS in a single call,
                    // and that call's error and result are returned as they are.
                    BoolResult boolResult = BuWk.ResetCorrectDoubleValueWe(
                        (BuWk.CORRECTION_TYPE)requestInfo.CORRECTION_TYPE,
                        requestInfo.WK_IDS,
                        con);

                    observableResult.Error = boolResult.Error;
                    observableResult.ResultObject = boolResult.Result;
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpGet]
        [Route("gettotalpriceoflinkedwe")]
        public IHttpActionResult GetTotalPriceOfLinkedWe(string sHeftID) {

            var observableResult = new ObservableResult<double>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    double dPriceSum = 0;

                    // This is the same sum that CheckWaWiIntegrity compares against Umsatz,
                    // returned here as a raw number with no tolerance check.
                    dPriceSum = BuWk.GetTotalPriceOfLinkedWeByHeftID(sHeftID, con);

                    observableResult.Error = null;
                    observableResult.ResultObject = dPriceSum;
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpGet]
        [Route("getbuwkcolumnorder")]
        public IHttpActionResult GetBuWkColumnOrder(int nGridType) {
            // Column orders are stored per user and per grid in SYS_USER_PREF, keyed by login name
            // (KUERZEL) and config key (SCHLUESSEL); SaveBuWkColumnOrder writes the same rows.
            var observableResult = new ObservableResult<string>(false);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    string sConfigKey;

                    // The grid type maps to one of two config keys, and any other number returns
                    // HTTP 500 before any SQL runs.
                    if (nGridType == (int)BuWkControllerBase.BU_WK_GRID_VIEW_TYPE.ALL) {
                        sConfigKey = "WEB_BU_WK_COLUMN_ORDER_ALL";
                    }
                    else if (nGridType == (int)BuWkControllerBase.BU_WK_GRID_VIEW_TYPE.DOC) {
                        sConfigKey = "WEB_BU_WK_COLUMN_ORDER_DOC";
                    }
                    else {
                        return InternalServerError(new Exception("Es wurde kein gültiger GridType übergeben"));
                    }

                    // ODBC binds ? placeholders by position, so the AddWithValue calls must follow
                    // the order of the placeholders in the SQL, and the parameter names do not
                    // matter.
                    OdbcCommand io_cmd = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL=? AND SCHLUESSEL=?", con);
                    io_cmd.Parameters.AddWithValue("", User.Identity.Name);
                    io_cmd.Parameters.AddWithValue("", sConfigKey);

                    object oResult = io_cmd.ExecuteScalar();

                    // ExecuteScalar returns null when no row matches, which goes back as a null
                    // collection. A stored A;B;C becomes three entries, while a DBNull value turns
                    // into an empty string and so a single empty entry.
                    if (oResult != null) {
                        string[] asSplits = oResult.ToString().Split(';');
                        List<string> lsSplits = new List<string>();
                        foreach (string sSplit in asSplits) {
                            lsSplits.Add(sSplit);
                        }

                        observableResult.ResultObjectCollection = lsSplits.ToArray();
                        observableResult.Error = null;
                    }
                    else {
                        observableResult.ResultObjectCollection = null;
                        observableResult.Error = null;
                    }
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            return Ok(observableResult);
        }

        [HttpGet]
        [Route("savebuwkcolumnorder")]
        public IHttpActionResult SaveBuWkColumnOrder(int nGridType, string sBuWkColOrder) {
            // Despite changing data, this action is reached by GET. It reads first and then either
            // updates the existing row or inserts a new one.
            var observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext oBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try {
                using (OdbcConnection con = new OdbcConnection(oBaseSystemContext.ConContext.ConnStrUD)) {
                    con.Open();

                    string sConfigKey;

                    if (nGridType == (int)BuWkControllerBase.BU_WK_GRID_VIEW_TYPE.ALL) {
                        sConfigKey = "WEB_BU_WK_COLUMN_ORDER_ALL";
                    }
                    else if (nGridType == (int)BuWkControllerBase.BU_WK_GRID_VIEW_TYPE.DOC) {
                        sConfigKey = "WEB_BU_WK_COLUMN_ORDER_DOC";
                    }
                    else {
                        return InternalServerError(new Exception("Es wurde kein gültiger GridType übergeben"));
                    }

                    OdbcCommand io_cmd = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL=? AND SCHLUESSEL=?", con);
                    io_cmd.Parameters.AddWithValue("", User.Identity.Name);
                    io_cmd.Parameters.AddWithValue("", sConfigKey);

                    object oResult = io_cmd.ExecuteScalar();

                    if (oResult != null) {
                        // An existing preference row for this user and key is overwritten with the
                        // new semicolon-separated order string.
                        OdbcCommand iu_cmd = new OdbcCommand("UPDATE SYS_USER_PREF SET WERT=? WHERE KUERZEL=? AND SCHLUESSEL=?", con);
                        iu_cmd.Parameters.AddWithValue("", sBuWkColOrder);
                        iu_cmd.Parameters.AddWithValue("", User.Identity.Name);
                        iu_cmd.Parameters.AddWithValue("", sConfigKey);
                        iu_cmd.ExecuteNonQuery();
                    }
                    else {
                        // The INSERT names no columns, so the values fill the table's columns by
                        // position: user name, key, the order string, then an empty string for the
                        // fourth column.
                        OdbcCommand ii_cmd = new OdbcCommand("INSERT INTO SYS_USER_PREF VALUES (?,?,?,?)", con);
                        ii_cmd.Parameters.AddWithValue("", User.Identity.Name);
                        ii_cmd.Parameters.AddWithValue("", sConfigKey);
                        ii_cmd.Parameters.AddWithValue("", sBuWkColOrder);
                        ii_cmd.Parameters.AddWithValue("", "");

                        ii_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception) {
                return InternalServerError(exception);
            }

            // ResultObject stays as constructed, so success is signalled only by the absence of an
            // HTTP 500.
            return Ok(observableResult);
        }
        #endregion WebApi functions
    }
}
