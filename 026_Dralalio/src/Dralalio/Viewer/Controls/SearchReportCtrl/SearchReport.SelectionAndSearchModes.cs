/*
 * Runs document searches and binds the results to the TrefferListe grid, exposes the grid's
 * selection as UID lists or column values, and exports selected documents. UpdateSearchReport
 * first clears both grids, then dispatches on _SearchMode. The classic path and the custom path
 * each pair the entries of selectedFieldNames and selectedFieldValues by index with field
 * descriptions, build a typed search table through CreateSuchTabTyped, and hand it to
 * BindDataGrid. The Set…SearchMode methods call ResetSearchMode first, so mask name, owner and
 * custom field arrays hold values only for the mode just chosen. Search methods return 0 on
 * success and a distinct negative code for each failure point.
 */
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.DocumentExport;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Helpers;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    public partial class SearchReport : UVComponent
    {
        private struct ColumnIndex
        {
            public int realIndex;
            public int visibleIndex;
            public int realIndexFiltered;
            public int visibleIndexFiltered;
        }

        /// <summary>
        /// CLASSIC goes to UpdateSearchReportClassic. Both custom values share
        /// UpdateSearchReportCustomMode, which branches on the mode internally.
        /// </summary>
        public enum SEARCH_MODE
        {
            CLASSIC = 0,
            CUSTOM_MASK_SEARCH = 1,
            CUSTOM_FIELD_SEARCH = 2
        }

        public event DocSelectedEventHandler DocSelected;
        public event SearchCompletedEventHandler SearchCompleted;
        public event DocExportStateChangedEventHandler DocExportStateChanged;

        public string FirstSelectedUID
        {
            // Returns an empty string when band 0 has no columns, when Selected is null, or when
            // no row is selected.
            get
            {
                // Reads the UID_THIS column of band 0, independent of the column order.
                if (TrefferListe.DisplayLayout.Bands[0].Columns.Count != 0 && TrefferListe.Selected != null)
                {
                    var col = TrefferListe.DisplayLayout.Bands[0].Columns["UID_THIS"];
                    if (TrefferListe.Selected.Rows.Count > 0)
                    {
                        return TrefferListe.Selected.Rows[0].GetCellText(col);
                    }
                    return "";
                }
                return "";
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or when the first selected row is a group-by row.
        /// Otherwise it returns the cell text of every selected row for one column. If no column
        /// key matches, the result is an empty array rather than null.
        /// </summary>
        public string[] GetSelectedRowsColumValue(string sColumn)
        {
            if (TrefferListe.Selected.Rows.Count < 1 || TrefferListe.Selected.Rows[0] is UltraGridGroupByRow)
                return null;

            List<string> values = new List<string>();
            // Both the requested name and each column key go through NormElementNameVorSql, so the
            // caller's spelling may differ from the key as long as both normalise alike. Only the
            // first matching column is read.
            string sColNorm = sColumn.NormElementNameVorSql();

            for (int i = 0; i < TrefferListe.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                string src = TrefferListe.DisplayLayout.Bands[0].Columns[i].Key;
                if (src.NormElementNameVorSql() == sColNorm)
                {
                    for (int j = 0; j < TrefferListe.Selected.Rows.Count; j++)
                    {
                        values.Add(TrefferListe.Selected.Rows[j].Cells[src].Text);
                    }
                    break;
                }
            }
            return values.ToArray();
        }

        public List<string> AllUID
        {
            get
            {
                // Returns null, not an empty list, when the grid has no rows. Otherwise it reads
                // the UID_THIS cell of each row in TrefferListe.Rows, in grid order.
                if (TrefferListe.Rows.Count < 1)
                {
                    return null;
                }
                else
                {
                    List<string> arrRes = new List<string>();
                    for (int i = 0; i < TrefferListe.Rows.Count; i++)
                    {
                        arrRes.Add(TrefferListe.Rows[i].Cells["UID_THIS"].Text);
                    }
                    return arrRes;
                }
            }
        }

        public List<string> SelectedUID
        {
            get
            {
                return GetSelectedUIDFromGrid(TrefferListe);
            }
        }

        /// <summary>
        /// Works on any grid passed in; SelectedUID passes TrefferListe. Returns null when nothing
        /// is selected. Selected rows whose Cells collection is null are skipped, so the list can
        /// be shorter than the selection.
        /// </summary>
        public List<string> GetSelectedUIDFromGrid(UltraGrid grid)
        {
            if (grid.Selected.Rows.Count < 1)
            {
                return null;
            }

            List<string> arrRes = new List<string>();
            for (int i = 0; i < grid.Selected.Rows.Count; i++)
            {
                if (grid.Selected.Rows[i].Cells != null)
                {
                    arrRes.Add(grid.Selected.Rows[i].Cells["UID_THIS"].Text);
                }
            }

            return arrRes;
        }

        public bool ShowSystemFields
        {
            get
            {
                return bShowSystemFields;
            }
            // ShowSysFields receives the negation of the flag, so true means the system columns
            // are shown. BindDataGrid uses the same convention in classic mode.
            set
            {
                bShowSystemFields = value;
                ShowSysFields(TrefferListe, !bShowSystemFields);
                ShowSysFields(versionReport, !bShowSystemFields);
            }
        }

        public int GetSearchResultCount()
        {
            return TrefferListe.Rows.Count;
        }

        /// <summary>
        /// Drives a whole search and returns the code of the mode-specific method, or -1 if
        /// _SearchMode matches no case.
        /// </summary>
        public int UpdateSearchReport()
        {
            // Both data sources and the last version UID are cleared before searching. A failed
            // search therefore leaves empty grids rather than the previous hits.
            versionReport.DataSource = null;
            TrefferListe.DataSource = null;
            m_lastVersionDocUID = "";
            // After project mode, the version report and its tracking menu item are turned back on
            // once, and the flag is cleared so this happens only once.
            if (m_bWasInProjectMode)
            {
                m_bWasInProjectMode = false;
                EnableVersionReport = true;
                verfolgenToolStripMenuItem.Visible = true;
            }
            splitContainer1.Panel2Collapsed = true;

            int ret = -1;
            switch (_SearchMode)
            {
                case SEARCH_MODE.CLASSIC:
                    ret = UpdateSearchReportClassic();
                    break;
                case SEARCH_MODE.CUSTOM_MASK_SEARCH:
                case SEARCH_MODE.CUSTOM_FIELD_SEARCH:
                    ret = UpdateSearchReportCustomMode();
                    break;
            }
            // OnSearchCompleted and the SearchCompleted event fire even when the search returned
            // an error code. The event carries the row count of band 0's layout at that point.
            OnSearchCompleted();
            if (SearchCompleted != null)
            {
                SearchCompletedEventArgs scEv_arg = new SearchCompletedEventArgs(TrefferListe.DisplayLayout.Bands[0].Layout.Rows.Count);
                SearchCompleted.Invoke(this, scEv_arg);
            }

            TrefferListe.UpdateData();
            return ret;
        }

        /// <summary>
        /// Builds three field lists and runs a custom search. searchFields holds the fields a
        /// criterion may name, visibleFelder the columns to show, and resultFelder the columns to
        /// fetch. A null table or any exception gives -14. The ODBC connection is closed when the
        /// using block ends, before the grid is bound.
        /// </summary>
        private int UpdateSearchReportCustomMode()
        {
            FelderbeschrBase[] visibleFelder;
            FelderbeschrBase[] resultFelder;
            SuchTabTypedExt baseTable;

            try
            {
                using (var conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    FelderbeschrBase[] searchFields;
                    if (_SearchMode == SEARCH_MODE.CUSTOM_MASK_SEARCH)
                    {
                        searchFields = ArcSearch.GetCustomSearchMaskFields(conn, _CustomMaskName, _CustomMaskOwner);
                        GetAllCustomMaskFields(out visibleFelder, out resultFelder, conn);
                    }
                    else
                    {
                        // Field-search mode takes the caller's arrays. The result list starts with
                        // the six base system fields, and each visible field whose InternName is
                        // not already present is appended after them.
                        searchFields = _CustomFieldsSearchInfo;
                        visibleFelder = _CustomFieldsVisibleResultInfo;
                        List<FelderbeschrBase> lResultFields = new List<FelderbeschrBase>(GetSystemFields(UV_SYSFIELDS.NONE));
                        foreach (FelderbeschrBase curF in visibleFelder)
                        {
                            if (!lResultFields.Exists(f => f.InternName == curF.InternName))
                            {
                                lResultFields.Add(curF);
                            }
                        }
                        resultFelder = lResultFields.ToArray();
                    }
                    baseTable = UpdateSearchReportCustomMode(searchFields, visibleFelder, resultFelder);
                }
                if (baseTable == null)
                    return -14;
                else
                    BindDataGrid(TrefferListe, baseTable, visibleFelder);
            }
            catch (Exception)
            {
                return -14;
            }
            return 0;
        }

        /// <summary>
        /// Resolves every selected field name to a field description and pairs it with the value at
        /// the same index. A name of VOLLTEXT or ARO, in any letter case, gets a freshly built
        /// descriptor. Any other name is upper-cased, mapped through GetFieldname2Description and
        /// looked up by InternName in searchFields, then sysFields, then resultFelder. The first
        /// name that cannot be resolved makes the method return null. Any exception also returns
        /// null, including one from selectedFieldValues being shorter than selectedFieldNames.
        /// </summary>
        private SuchTabTypedExt UpdateSearchReportCustomMode(FelderbeschrBase[] searchFields, FelderbeschrBase[] visibleFelder, FelderbeschrBase[] resultFelder)
        {
            SuchTabTypedExt baseTable = null;
            try
            {
                FelderbeschrBase[] sysFields = GetSystemFields(UV_SYSFIELDS.NONE);
                Tuple<FelderbeschrBase, string>[] sValue_Tuple = new Tuple<FelderbeschrBase, string>[selectedFieldNames.Count];
                for (int i = 0; i < selectedFieldNames.Count; i++)
                {
                    FelderbeschrBase currFef = null;
                    string sfilterFieldExtern = selectedFieldNames[i].ToUpper();
                    if (sfilterFieldExtern == "VOLLTEXT")
                    {
                        currFef = new FelderbeschrBase();
                        currFef._externName = selectedFieldNames[i];
                        currFef._internName = selectedFieldNames[i].ToUpper();
                        currFef._art = ARC_FELDART.VOLLTEXT;
                    }
                    if (currFef == null && sfilterFieldExtern == "ARO")
                    {
                        currFef = new FelderbeschrBase();
                        currFef._externName = selectedFieldNames[i];
                        currFef._internName = selectedFieldNames[i].ToUpper();
                        currFef._art = ARC_FELDART.NUMERIC;
                    }
                    string sfilterFieldIntern = FelderbeschrBase.GetFieldname2Description(sfilterFieldExtern);
                    if (currFef == null)
                    {
                        currFef = Array.Find(searchFields, f => f.InternName == sfilterFieldIntern);
                    }
                    if (currFef == null)
                    {
                        currFef = Array.Find(sysFields, f => f.InternName == sfilterFieldIntern);
                    }
                    if (currFef == null)
                    {
                        currFef = Array.Find(resultFelder, f => f.InternName == sfilterFieldIntern);
                    }

                    if (currFef == null)
                        return null;
                    sValue_Tuple[i] = new Tuple<FelderbeschrBase, string>(currFef, selectedFieldValues[i]);
                }

                // Unlike the classic path, no ARO WHERE clause is passed here; the third argument
                // is null.
                baseTable = CreateSuchTabTyped(resultFelder, sValue_Tuple, null);
            }
            catch (Exception)
            {

                return null;
            }
            return baseTable;
        }

        /// <summary>
        /// Fills visibleFelder from the mask's result fields. When the mask defines none, all
        /// fields from ArcSearch.GetAllFields become the base of resultFelder, while visibleFelder
        /// stays null or empty. BindDataGrid then deletes empty columns in that case.
        /// </summary>
        private void GetAllCustomMaskFields(out FelderbeschrBase[] visibleFelder, out FelderbeschrBase[] resultFelder, OdbcConnection conn)
        {
            FelderbeschrBase[] sysFields = GetSystemFields(UV_SYSFIELDS.NONE);

            visibleFelder = ArcSearch.GetCustomResultMaskFields(conn, CustomMaskName, CustomMaskOwner);
            List<FelderbeschrBase> temp;
            if (visibleFelder == null || visibleFelder.Length == 0)
            {
                temp = new List<FelderbeschrBase>(ArcSearch.GetAllFields(conn));
            }
            else
            {
                temp = new List<FelderbeschrBase>(visibleFelder);
            }

            // Reversing before inserting each field at index 0 keeps the original order at the
            // front. For example, SYS_TSA is inserted first and UID_THIS last, giving UID_THIS,
            // UID_BASE, … followed by the mask fields. A system field already in the mask keeps
            // its mask position and is not inserted again. GetSystemFields returns a new array on
            // each call, so reversing it affects nothing else.
            Array.Reverse(sysFields);
            foreach (FelderbeschrBase fb in sysFields)
            {
                if (!temp.Exists(f => f.InternName == fb.InternName))
                {
                    temp.Insert(0, fb);
                }
            }
            resultFelder = temp.ToArray();
        }

        /// <summary>
        /// Definiert wie die Suche gestartet werden soll.
        /// </summary>
        public SEARCH_MODE SearchMode
        {
            get { return _SearchMode; }
            // Unlike the Set…SearchMode methods, this setter does not call ResetSearchMode. Mask
            // name, owner and custom field arrays from an earlier mode are kept.
            set { _SearchMode = value; }
        }

        // Event wird nicht intern benutzt. Dient als Anlaufpunkt für eine einfache Entwicklung im Designer
        public event EventHandler<EventArgs> RawSelectionChanged;

        public string CustomMaskName
        {
            get { return _CustomMaskName; }
            set { _CustomMaskName = value; }
        }

        public string CustomMaskOwner
        {
            get { return _CustomMaskOwner; }
            set { _CustomMaskOwner = value; }
        }

        /// <summary>
        /// Stores the two array references as given, without copying them. Later changes the caller
        /// makes to those arrays show up in the next search.
        /// </summary>
        public void SetCustomFieldSearchMode(FelderbeschrBase[] customFieldsVisibleResultInfo, FelderbeschrBase[] customFieldsSearchInfo)
        {
            ResetSearchMode();
            _SearchMode = SEARCH_MODE.CUSTOM_FIELD_SEARCH;
            _CustomFieldsVisibleResultInfo = customFieldsVisibleResultInfo;
            _CustomFieldsSearchInfo = customFieldsSearchInfo;
        }

        /// <summary>
        /// Mask name and owner are later passed to ArcSearch to load the mask's search and result
        /// fields from the database.
        /// </summary>
        public void SetMaskSearchMode(string sMaskName, string sMaskOwner)
        {
            ResetSearchMode();
            _SearchMode = SEARCH_MODE.CUSTOM_MASK_SEARCH;
            _CustomMaskName = sMaskName;
            _CustomMaskOwner = sMaskOwner;
        }

        public void SetStandardSearchMode()
        {
            ResetSearchMode();
            _SearchMode = SEARCH_MODE.CLASSIC;
        }

        /// <summary>
        /// Returns all mode state to the classic defaults: empty mask name and owner, and null
        /// custom field arrays.
        /// </summary>
        private void ResetSearchMode()
        {
            _SearchMode = SEARCH_MODE.CLASSIC;
            _CustomMaskName = "";
            _CustomMaskOwner = "";
            _CustomFieldsVisibleResultInfo = null;
            _CustomFieldsSearchInfo = null;
        }


        /// <summary>
        /// Builds a flag value with every bit up to and including the highest enum value set. This
        /// assumes the flags are powers of two. For example, a highest value of 8 gives 2*8-1 = 15,
        /// which has the bits 1, 2, 4 and 8.
        /// </summary>
        private static FelderbeschrBase[] GetSystemFields()
        {
            int max = Enum.GetValues(typeof(UV_SYSFIELDS)).Cast<int>().Max();
            return GetSystemFields((UV_SYSFIELDS)(2 * max - 1));
        }
        
        /// <summary>
        /// The six base fields come first, in fixed order. Each optional field is then appended in
        /// the order of the if statements, not the order of the flags. NONE yields only the six
        /// base fields.
        /// </summary>
        private static FelderbeschrBase[] GetSystemFields(UV_SYSFIELDS optionalFields)
        {
            List<FelderbeschrBase> temp = new List<FelderbeschrBase>();
            temp.Add(new FelderbeschrBase("UID_THIS", ARC_FELDART.NUMERIC));
            temp.Add(new FelderbeschrBase("UID_BASE", ARC_FELDART.NUMERIC));
            temp.Add(new FelderbeschrBase("UID_HEFT", ARC_FELDART.NUMERIC));
            temp.Add(new FelderbeschrBase("CHILD_COUNT", ARC_FELDART.NUMERIC_INT));
            temp.Add(new FelderbeschrBase("ARO", ARC_FELDART.NUMERIC));
            temp.Add(new FelderbeschrBase("SYS_TSA", ARC_FELDART.TSA));
            if (optionalFields.HasFlag(UV_SYSFIELDS.FULLNAME))
            {
                temp.Add(new FelderbeschrBase("Archivar", "FULLNAME", ARC_FELDART.NUMERIC));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.A_DATUM))
            {
                temp.Add(new FelderbeschrBase("A_Datum", "A_DATUM", ARC_FELDART.DATUM));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.A_NAME))
            {
                temp.Add(new FelderbeschrBase("A_Name", "A_NAME", ARC_FELDART.TEXT));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.A_ZEIT))
            {
                temp.Add(new FelderbeschrBase("A_Zeit", "A_ZEIT", ARC_FELDART.TEXT));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.SYS_STATUS))
            {
                temp.Add(new FelderbeschrBase("Sys.-Status", "SYS_STATUS", ARC_FELDART.YN));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.LOCK_MODE))
            {
                temp.Add(new FelderbeschrBase("Sperre", "LOCK_MODE", ARC_FELDART.YN));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.AROEXT))
            {
                temp.Add(new FelderbeschrBase("Archivordner", "AROEXT", ARC_FELDART.NUMERIC));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.SYS_ORIGINALE))
            {
                temp.Add(new FelderbeschrBase("Original", "HAS_ORIGIN", ARC_FELDART.YN));
            }
            if (optionalFields.HasFlag(UV_SYSFIELDS.DOC_LINK))
            {
                temp.Add(new FelderbeschrBase("Verlinkungen", "DOC_LINK", ARC_FELDART.YN));
            }

            return temp.ToArray();
        }

        /// <summary>
        /// In the custom modes, when no visible fields were given, empty columns are dropped from
        /// the table before binding. FelderBeschr is replaced by the table's own field description,
        /// so later code sees the columns actually bound.
        /// </summary>
        private void BindDataGrid(UltraGrid grid, SuchTabTypedExt baseTable, FelderbeschrBase[] visibleFields)
        {
            if (_SearchMode != SEARCH_MODE.CLASSIC)
            {
                // Wenn keine sichtbaren Felder gesetzt wurden, werden keine zusätzlichen Felder zur Anzeige gebracht.
                if (visibleFields == null || visibleFields.Length == 0)
                {
                    baseTable.DeleteEmptyColumns();
                }
            }
            FelderBeschr = new List<FelderbeschrBase>(baseTable.FieldDescription);

            // DataSource is nulled before being reassigned so the grid rebinds even if it held the
            // same table. Columns and appearance are prepared before DataBind, and column formats
            // are set after it.
            grid.DataSource = null;
            grid.DataSource = baseTable;

            PrepareColumns(grid, visibleFields);
            BuildApperance();

            grid.DataBind();
            SetUltraGridColumnFormat(baseTable.FieldDescription, grid);
            // Only the classic mode applies the system-field visibility here.
            if (_SearchMode == SEARCH_MODE.CLASSIC)
            {
                ShowSysFields(grid, !bShowSystemFields);
            }

            // When a static mask configuration exists, its labels replace the header captions of
            // every band-0 column whose normalised key matches a mask field name. BeginUpdate and
            // EndUpdate wrap the loop so the grid repaints once.
            FieldInputMaskConfig mask = Context.SystemContext.Data.GetStaticCustomMaskConfig();

            if (mask != null)
            {
                grid.BeginUpdate();
                foreach (FieldElement item in mask.Fields)
                {
                    string key = item.Name.NormElementNameVorSql();
                    for (int i = 0; i < grid.DisplayLayout.Bands[0].Columns.Count; i++)
                    {
                        if (grid.DisplayLayout.Bands[0].Columns[i].Key.NormElementNameVorSql() == key)
                        {
                            grid.DisplayLayout.Bands[0].Columns[i].Header.Caption = item.Label;
                        }
                    }
                }
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Return codes: 0 when GetFieldInfo reports false or on success, -11 when GetFieldInfo
        /// throws, -2 when MappingFieldDiscription reports false, and -22 when it throws. The code
        /// is -44 when the name and value lists differ in length and -45 when the table cannot be
        /// built. With the early 0 the grid stays unbound, because UpdateSearchReport cleared it
        /// already.
        /// </summary>
        private int UpdateSearchReportClassic()
        {
            try
            {
                if (!GetFieldInfo())
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return -11;
            }
            try
            {
                if (!MappingFieldDiscription())
                {
                    return -2;
                }
            }
            catch (Exception)
            {
                return -22;
            }
            if (selectedFieldNames.Count != selectedFieldValues.Count)
            {
                return -44;
            }
            Tuple<FelderbeschrBase, string>[] sValue_Tuple = new Tuple<FelderbeschrBase, string>[selectedFieldNames.Count];
            SuchTabTypedExt baseTable;
            for (int i = 0; i < selectedFieldNames.Count; i++)
            {
                // Pairs the i-th entry of selectedFieldNamesDescription with the i-th value. The
                // count check above only guards the value list against the name list.
                sValue_Tuple[i] = new Tuple<FelderbeschrBase, string>(selectedFieldNamesDescription[i], selectedFieldValues[i]);
            }
            try
            {
                baseTable = CreateSuchTabTyped(FelderBeschr.ToArray(), sValue_Tuple, strSqlWhereAros);
            }
            catch (Exception)
            {
                return -45;
            }
            // Null visible fields are passed because in classic mode BindDataGrid ignores them for
            // column deletion.
            BindDataGrid(TrefferListe, baseTable, null);
            return 0;
        }

        public bool InternFolderNames
        {
            get { return bInternFolderNames; }
        }
        /// <summary>
        /// Both folder-name properties share one list, with bInternFolderNames recording which
        /// setter filled it last. Each getter returns the list only if it was set through its own
        /// setter, or if the list is null or empty; otherwise it returns null. For example, after
        /// SelectedFolderNamesExtern = ["A"], SelectedFolderNamesIntern returns null.
        /// </summary>
        public List<string> SelectedFolderNamesIntern
        {
            get
            {
                if (InternFolderNames || (selectedFolderNames == null || selectedFolderNames.Count == 0))
                {
                    return selectedFolderNames;
                }
                else
                {
                    return null;
                }
            }
            set { bInternFolderNames = true; selectedFolderNames = value; }
        }

        public List<string> SelectedFolderNamesExtern
        {
            get
            {
                if (!InternFolderNames || (selectedFolderNames == null || selectedFolderNames.Count == 0))
                {
                    return selectedFolderNames;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                bInternFolderNames = false; selectedFolderNames = value;
            }
        }

        public List<string> CustomVisibleFieldNames
        {
            get { return _CustomVisibleFieldNames; }
            set { _CustomVisibleFieldNames = value; }
        }
        public List<string> SelectedFieldNames
        {
            get { return selectedFieldNames; }
            set { selectedFieldNames = value; }
        }
        public List<string> SelectedFieldValues
        {
            get { return selectedFieldValues; }
            set { selectedFieldValues = value; }
        }

        /// <summary>
        /// Passes SelectedUID as is, so the list may be null when nothing is selected. The new list
        /// created first is replaced immediately.
        /// </summary>
        public void ExportSelectedDocs2UC()
        {
            List<string> selectedUID = new List<string>();
            selectedUID = SelectedUID;
            Dralalio.Common.Archive arc = new Dralalio.Common.Archive(Context.SystemContext, Context.UserContext);
            arc.exportDocs2UC(selectedUID);
            return;
        }

        /// <summary>
        /// Acts only when exactly one row is selected; any other selection does nothing and shows
        /// no message. SelectedUID builds a new list on each access. On failure the message appends
        /// the error text when the result carries one.
        /// </summary>
        public void ExportSelectedDocs2UD()
        {
            if (SelectedUID != null && SelectedUID.Count == 1)
            {
                Dralalio.Common.Archive arc = new Dralalio.Common.Archive(Context.SystemContext, Context.UserContext);
                BoolResult result = arc.ExportArcUdDoc2UD(SelectedUID[0]);
                string sCaption = "Export nach Unides";
                if (!result.Result)
                {
                    MessageBox.Show(this, $"Das Exportieren nach Unides war nicht erfolgrech. {Environment.NewLine}{((result.Error != null) ? result.Error.ErrorMsg : "")}", sCaption);
                    return;
                }

                MessageBox.Show(this, $"Es wurden 1 von 1 Heftungen exportiert.", sCaption);
            }
        }

        /// <summary>
        /// Follows the same single-selection rule as the Unides export. The success message names
        /// the configured external DMS directory.
        /// </summary>
        public void ExportSelectedDocs2ExtDms()
        {
            if (SelectedUID != null && SelectedUID.Count == 1)
            {
                Dralalio.Common.Archive arc = new Dralalio.Common.Archive(Context.SystemContext, Context.UserContext);
                BoolResult result = arc.ArcDocToExtDms(SelectedUID[0]);
                string sCaption = "Export Externes DMS";
                if (!result.Result)
                {
                    MessageBox.Show(this, $"Der Exportvorgang 'Externes DMS' war nicht erfolgreich. {Environment.NewLine}{((result.Error != null) ? result.Error.ErrorMsg : "")}", sCaption);
                    return;
                }

                MessageBox.Show(this, $"Es wurden 1 von 1 Heftungen in Verzeichnis '{Context.SystemContext.Data.DirectoryContext.ExtDMSPath}' exportiert.", sCaption);
            }
        }

        public enum UADocSaveAsResult
        {
            /// <summary>
            /// Success values are positive and failure values are negative, with UNKNOWN_ERROR far
            /// below the specific codes.
            /// </summary>
            OK = 1,
            ABORT_BY_USER = 2,
            OUT_DIR_ERROR = -1,
            ID_ARRAY_NULL_OR_EMPTY = -2,
            UNKNOWN_ERROR = -1000
        }

        public enum UADocSendAsMailResult
        {
            OK = 1,
            ABORT_BY_USER = 2,
            OUT_DIR_ERROR = -1,
            ID_ARRAY_NULL_OR_EMPTY = -2,
            ADD_ATTACHMENTS_ERROR = -3,
            UNKNOWN_ERROR = -1000
        }

        /// <summary>
        /// Suchen nach Projektdokumenten, die durch eine Projekt-ID bestimmt sind
        /// </summary>
        public void SearchProjectDocuments()
        {
            // The project dialog is opened on the UD connection string. Only on OK is the chosen
            // project's key and name passed to searchProjektDocuments; cancelling does nothing.
            DlgProjekte myDlg = new DlgProjekte(Context.SystemContext.Data.DBContext.ConnStrUD);
            if (myDlg.ShowDialog() == DialogResult.OK)
            {
                KeyValuePair<int, string> kvp = myDlg.SelectedProjectKVP;
                searchProjektDocuments(kvp.Key, kvp.Value);
            }
        }
    }
}
