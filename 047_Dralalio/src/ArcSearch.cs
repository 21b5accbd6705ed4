/*
 * Runs archive searches: a constructor collects the search settings and the field descriptions,
 * then hands them to SuchTabTypedPaging, which produces one page of result rows and, if asked,
 * summary rows. The field descriptions come over ODBC from the FELDER table and the mask tables
 * SYS_SUCHMASKE and SYS_ANZEIGEMASKE, always combined with a fixed set of system fields. Each
 * constructor first fills _sttSettings, _FieldsDescription, _ResultColumns and _FieldsFilter
 * through an Initialze overload, and only then calls BuildDataTable, which reads that state
 * together with _Limit. Filter and sort strings from grid query parameters are turned into SQL
 * fragments by IgGridResponseHelper before the page is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UAManagement.Archiv;
using UAManagement.Helpers;
using SuchTabTypedPaging = common_cs.SuchTabTypedPaging;
using IgGridResponseHelper = common_cs.IgGridResponseHelper;
using UriHelper = common_cs.UriHelper;


// ReSharper disable once CheckNamespace
namespace Dralalio
{
    /// <summary>
    /// Holds the search state that one of the Initialze overloads fills and that BuildDataTable
    /// consumes, so an instance is used for one search built in its constructor.
    /// </summary>
    public class ArcSearch
    {
        /// <summary>
        /// Revision flag stored by InitializeSetting; the data table itself receives its
        /// showRevision value as a BuildDataTable argument instead.
        /// </summary>
        protected bool _RevisionSearchModus = false;

        /// <summary>
        /// Lookup source for BuildResultColumns and BuildSQLFieldsFilter, which match names against
        /// each entry's _externName; it must be set before either runs.
        /// </summary>
        protected FelderbeschrBase[] _FieldsDescription;

        /// <summary>
        /// Columns passed to SuchTabTypedPaging as the result layout; setting this replaces any
        /// earlier selection without a check.
        /// </summary>
        public FelderbeschrBase[] ResultColumns
        {
            get { return _ResultColumns; }
            set { _ResultColumns = value; }
        }


        /// <summary>
        /// Backing field of ResultColumns; the FelderbeschrBase Initialze overload assigns it
        /// directly, bypassing the name lookup.
        /// </summary>
        protected FelderbeschrBase[] _ResultColumns;
        /// <summary>
        /// Pairs of field description and filter value handed unchanged to SuchTabTypedPaging;
        /// entries may be synthetic descriptions for VOLLTEXT (art 8) or ARO (art 4).
        /// </summary>
        protected Tuple<FelderbeschrBase, string>[] _FieldsFilter;


        /// <summary>
        /// Write-only; assigning a name list resolves the names against _FieldsDescription, so
        /// InitializeSetting has to run first.
        /// </summary>
        public List<string> ResultColumnNames
        {
            set
            {
                // Umwandeln in FelderbeschrBase Array
                BuildResultColumns(value);
            }
        }

        /// <summary>
        /// True when the column profile is "Volltextsuche" or the profile yielded no visible
        /// fields; it is set only by the two constructors that read a column profile.
        /// </summary>
        public bool AllNotEmptyColumnsMode
        {
            get { return _AllNotEmptyColumnsMode; }
        }

        /// <summary>
        /// Null until BuildDataTable has run, which includes the mask-name constructor when it
        /// builds no summary rows.
        /// </summary>
        public SuchTabTypedPaging ResultDataTable
        {
            get { return _ResultDataTable; }
        }


        /// <summary>
        /// Row cap passed to SuchTabTypedPaging; changing it only takes effect on the next
        /// BuildDataTable call.
        /// </summary>
        public int Limit
        {
            get { return _Limit; }
            set { _Limit = value; }
        }

        #region Privates


        /// <summary>
        /// Settings object stored by InitializeSetting and passed on to SuchTabTypedPaging; it also
        /// supplies the ODBC connection string and user code for the field lookups.
        /// </summary>
        protected common_cs.STT_GLB_SETTINGS _sttSettings;
        protected bool _AllNotEmptyColumnsMode = false;

        /// <summary>
        /// Replaced by each BuildDataTable call, never updated in place.
        /// </summary>
        protected SuchTabTypedPaging _ResultDataTable = null;

        /// <summary>
        /// Copy of the SQL text generated by the last BuildDataTable call.
        /// </summary>
        protected string _SQLQuery;

        /// <summary>
        /// Default cap used only when no constructor overwrites it; every constructor shown does
        /// overwrite it with its maxLimit or parsed value.
        /// </summary>
        protected int _Limit = 10000;
        #endregion


        /// <summary>
        /// Builds the table at once from field descriptions and filters the caller has already
        /// resolved, without any database lookup of its own.
        /// </summary>
        public ArcSearch(common_cs.STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus, FelderbeschrBase[] resultColumns, Tuple<FelderbeschrBase, string>[] fieldsFilter, int limitFrom, int limitTo, string sCustomFilter, string customPagingOrderSQL, int maxLimit, System.Collections.Specialized.NameValueCollection igSummeries = null, bool showRevision = true, bool bFillDataRows = true, bool bFillSummeryRows = true)
        {

            // Must precede BuildDataTable, which passes _Limit to SuchTabTypedPaging.
            _Limit = maxLimit;

            Initialze(sttSettings, fieldsDescription, revisionSearchModus, resultColumns, fieldsFilter);
            BuildDataTable(limitFrom, limitTo, sCustomFilter, customPagingOrderSQL, igSummeries, showRevision,  bFillDataRows, bFillSummeryRows);
        }

        /// <summary>
        /// Resolves result and visible fields from a mask and, for the full-text profile, an empty
        /// visible list, or when calcTotalCount is set, builds only summary rows with no data rows.
        /// resultFelder and visibleFelder are handed back to the caller.
        /// </summary>
        public ArcSearch(common_cs.STT_GLB_SETTINGS sttSettings, Dictionary<string, string> fieldFilter, string maskName, bool revisionSearchModus, int maxLimit, out FelderbeschrBase[] resultFelder, out FelderbeschrBase[] visibleFelder, bool calcTotalCount = false)
        {

            // With an empty maskName no lookup runs, so resultFelder stays null and visibleFelder
            // holds only the system fields.
            resultFelder = null;
            Tuple<FelderbeschrBase, string>[] dataFilter = null;

            _Limit = maxLimit;

            _sttSettings = sttSettings;

            // An empty mask name takes the system fields as the visible set and skips the lookup,
            // leaving dataFilter null.
            if (string.IsNullOrEmpty(maskName))
                visibleFelder = GetSystemFields();
            else
                GetResultColumns(sttSettings.ConnStrUD, maskName, sttSettings.StrKuerzel, fieldFilter, null, false, out resultFelder, out dataFilter, out visibleFelder);

            bool bFillSummryRows = false;
            NameValueCollection igSummeries = new NameValueCollection();
            // Full-text profile or no visible columns: one count summary is requested per result
            // field, keyed "summaries(<InternName>)", e.g. "summaries(A_DATUM)" = "count".
            if (maskName == "Volltextsuche" || visibleFelder.Length == 0)
            {

                foreach (var item in resultFelder)
                    igSummeries.Add(string.Format("summaries({0})", item.InternName), "count");
                bFillSummryRows = true;


            }
            else if (calcTotalCount)
            {
                bFillSummryRows = true;
            }

            // resultFelder serves both as the lookup source and as the result columns.
            Initialze(sttSettings, resultFelder, revisionSearchModus, resultFelder, dataFilter);
            
            // Limits 0 to 0 with bFillDataRows false: only the summary part of the table is
            // requested, using the summaries collected above.
            if(bFillSummryRows)
                BuildDataTable(0, 0, "", "", igSummeries, revisionSearchModus, false, true);

        }

        /// <summary>
        /// Builds a page straight from grid query parameters: paging, maxLimit, column profile
        /// "col_prof", JSON field filter "ua_filter", visible columns "vt_cols", revision flag,
        /// plus any filter and sort keys the grid sends.
        /// </summary>
        public ArcSearch(NameValueCollection queryCollection, common_cs.STT_GLB_SETTINGS sttSettings) 
        {



            int pageIndex, pageSize;
            pageIndex = pageSize = 0;

            int maxLimit;
            string sMaxLimit = queryCollection.Get("maxLimit");

            // A missing or non-numeric maxLimit falls back to 10,000,000 rows.
            if (string.IsNullOrEmpty(sMaxLimit) || !int.TryParse(sMaxLimit, out maxLimit))
                maxLimit = 10000000; //Starte Archivsuche max. 10 Mio Sätze laden

            _Limit = maxLimit;




            // A missing or unparsable pageIndex or pageSize stays 0; TryParse writes 0 on failure
            // anyway.
            string sVal = queryCollection.Get("pageIndex");
            if (!string.IsNullOrEmpty(sVal))
                int.TryParse(sVal, out pageIndex);

            sVal = queryCollection.Get("pageSize");
            if (!string.IsNullOrEmpty(sVal))
                int.TryParse(sVal, out pageSize);

            Console.WriteLine("Von: " + pageIndex + " Bis: " + (pageIndex + pageSize).ToString()); 


            string sCol_Prof = UriHelper.decodeQueryParamValue(queryCollection.Get("col_prof"));
            string sUAFilter = UriHelper.decodeQueryParamValue(queryCollection.Get("ua_filter"));
            string sVisibleUserColumns = UriHelper.decodeQueryParamValue(queryCollection.Get("vt_cols"));
            bool bSearchRevision = queryCollection["searchRevision"] == "true";
            // Only the exact string "false" turns the total count off; a missing key or any other
            // value keeps it on.
            bool bRecalcTotalCount = queryCollection["recalcTotatCount"] != "false"; //Default TRUE

            Dictionary<string, string> fieldFilter = new Dictionary<string, string>();
            if(!string.IsNullOrEmpty(sUAFilter))
            {


                // The JSON uses "_dicKey"/"_dicValue" property names; renaming them lets the
                // deserializer map them onto StringKeyValuePaarInfo's DicKey and DicValue.
                sUAFilter = sUAFilter.Replace("_dicKey", "DicKey");
                sUAFilter = sUAFilter.Replace("_dicValue", "DicValue");


                UAManagement.Helpers.StringKeyValuePaarInfo[] uaFilterList = Newtonsoft.Json.JsonConvert.DeserializeObject<UAManagement.Helpers.StringKeyValuePaarInfo[]>(sUAFilter);


                foreach (var item in uaFilterList)
                {
                    // Dictionary.Add throws ArgumentException if the JSON repeats a key.
                    fieldFilter.Add(item.DicKey, item.DicValue);
                }


            }

            List<string> vtResultCols = new List<string>();
            if(!string.IsNullOrEmpty(sVisibleUserColumns))
            {
                string t = sVisibleUserColumns;
                vtResultCols = JsonConvert.DeserializeObject<List<string>>(t);

            }



            _sttSettings = sttSettings;

            FelderbeschrBase[] resultFelder, visibleFelder;
            Tuple<FelderbeschrBase, string>[] dataFilter;
            // vt_cols names are passed as custom full-text fields, so with any given the visible
            // set comes from FELDER by name instead of from the display mask.
            GetResultColumns(sttSettings.ConnStrUD, sCol_Prof, sttSettings.StrKuerzel, fieldFilter, vtResultCols.ToArray(), false, out resultFelder, out dataFilter, out visibleFelder);

           

            // Set on the caller's settings object before Initialze stores it, so
            // SuchTabTypedPaging and any other holder of that object see ShowFibuDeleted as true.
            sttSettings.ShowFibuDeleted = true;
            Initialze(sttSettings, resultFelder, bSearchRevision, resultFelder, dataFilter); //VorFilter muss An Prefiltering übergeben werden!

            _AllNotEmptyColumnsMode = sCol_Prof == "Volltextsuche" || visibleFelder.Length == 0;

            string sCustomFilter = "";
            // Any query key containing "filter" triggers filter parsing; ApplyFilterExpr then
            // reads the whole collection.
            var filters = queryCollection.AllKeys.Where(x => x.Contains("filter"));
            if (filters.Count() > 0)
            {

                List<FelderbeschrBase> lstIntFields = new List<FelderbeschrBase>();
                List<FelderbeschrBase> lstExtraFields = new List<FelderbeschrBase>();
                // Fields of art 5 or 6 form the first column list and art 7, 14 or 1 the second;
                // both lists carry external and internal names, so a grid filter may use either
                // spelling. Fields of other arts appear in neither list.
                if (resultFelder != null && resultFelder.Length > 0)
                {
                    lstIntFields.AddRange(Array.FindAll(resultFelder, (v) => v._art == 5 || v._art == 6));
                    lstExtraFields.AddRange(Array.FindAll(resultFelder, (v) => v._art == 7 || v._art == 14 || v._art == 1));
                }

                if (visibleFelder != null && visibleFelder.Length > 0)
                {
                    lstIntFields.AddRange(Array.FindAll(visibleFelder, (v) => v._art == 5 || v._art == 6));
                    lstExtraFields.AddRange(Array.FindAll(visibleFelder, (v) => v._art == 7 || v._art == 14 || v._art == 1));
                }

                List<string> columnNamesIntern = new List<string>(lstIntFields.Select((s) => s._externName));
                columnNamesIntern.AddRange(lstIntFields.Select(s => s.InternName));
                List<string> columnNamesExtra = new List<string>(lstExtraFields.Select((s) => s._externName));
                columnNamesExtra.AddRange(lstExtraFields.Select(s => s.InternName));


                sCustomFilter = IgGridResponseHelper.ApplyFilterExpr(queryCollection, columnNamesIntern.ToArray(), columnNamesExtra.ToArray());

                // The visible system field "Archivordner" has the internal name AROEXT; every
                // occurrence of that text in the filter SQL becomes ARO.
                sCustomFilter = sCustomFilter.Replace("AROEXT", "ARO");
            }


            // Sort SQL comes from the grid's sort keys; the " order by " prefix is added only when
            // a clause exists.
            string sCustomPagingOrderSQL = IgGridResponseHelper.BuildSortingSQL(queryCollection);
            if (!string.IsNullOrEmpty(sCustomPagingOrderSQL))
                sCustomPagingOrderSQL = " order by " + sCustomPagingOrderSQL;

            // limitTo is pageIndex + pageSize, e.g. pageIndex 40 and pageSize 20 request rows 40
            // to 60; the full query collection is also passed as the summary source.
            BuildDataTable(pageIndex, pageIndex + pageSize, sCustomFilter, sCustomPagingOrderSQL, queryCollection, bSearchRevision, true, bRecalcTotalCount);




        }



        /// <summary>
        /// Typed version of the query-based constructor: filter, visible columns, complex filter,
        /// sorting and summaries come as parameters. It validates requested column names and, after
        /// a failed build, names an unknown field instead of the raw error.
        /// </summary>
        public ArcSearch(string sColumnProfile, int pageIndex, int pageSize, Dictionary<string, string> fieldFilter, List<string> vtResultCols, NameValueCollection complexFilterExpr, Dictionary<string, SORT_ORDER> customSort, NameValueCollection summeriesExpr, bool searchRevision, common_cs.STT_GLB_SETTINGS sttSettings, int maxLimit)
        {


            _Limit = maxLimit;

            // Each filter key missing from vtResultCols is appended to the caller's list, so
            // filtered fields are also looked up as columns; nothing is appended when vtResultCols
            // is null or empty.
            if (fieldFilter?.Count > 0 && vtResultCols?.Count > 0)
            {
                foreach (var key in fieldFilter.Keys)
                {
                    if(!vtResultCols.Contains(key))
                        vtResultCols.Add(key);
                }
                    
            }
                



            //Sortierung
            NameValueCollection orderCollection = new NameValueCollection();
            // SORT_ORDER value 0 maps to "asc", any other value to "desc", keyed as
            // "sort(<field>)", the form BuildSortingSQL reads.
            if (customSort != null)
                foreach (var item in customSort)
                    orderCollection.Add("sort(" + item.Key + ")", ((int)item.Value) == 0 ? "asc" : "desc");
            

            //Feldbeschreibungen für Ergebnistabelle holen

            FelderbeschrBase[] resultFelder, visibleFelder;
            Tuple<FelderbeschrBase, string>[] dataFilter;
            GetResultColumns(sttSettings.ConnStrUD, sColumnProfile, sttSettings.StrKuerzel, fieldFilter, vtResultCols?.ToArray(), false, out resultFelder, out dataFilter, out visibleFelder);


           

            // Every requested column must match, case-insensitively by external name, a result,
            // visible or filter field; the first miss throws KeyNotFoundException naming it.
            if (vtResultCols?.Count > 0)
            {
                List<FelderbeschrBase> lstAvaileFields = new List<FelderbeschrBase>();
                if(resultFelder != null  ? resultFelder.Length > 0 : false)
                    lstAvaileFields.AddRange(resultFelder);
                if (visibleFelder != null ? visibleFelder.Length > 0 : false)
                    lstAvaileFields.AddRange(visibleFelder);
                if (dataFilter != null ? dataFilter.Length > 0 : false)
                    lstAvaileFields.AddRange(dataFilter.Where(df => df != null).Select(r => r.Item1));

                List<string> columnNames = new List<string>(vtResultCols);
                foreach (var col in vtResultCols)
                {
                    var tmpFB = lstAvaileFields.Find(f => f._externName?.ToUpper() == col?.ToUpper());
                    if (tmpFB == null)
                        throw new KeyNotFoundException("Die Feldbezeichnung '" + col + "' wurde im Archivsystem nicht gefunden!");
                }
                    
            }



            sttSettings.ShowFibuDeleted = true;
            // The filter tuples go in as _FieldsFilter, which SuchTabTypedPaging receives
            // unchanged.
            Initialze(sttSettings, resultFelder, searchRevision, resultFelder, dataFilter); //VorFilter muss An Prefiltering übergeben werden!

            _AllNotEmptyColumnsMode = sColumnProfile == "Volltextsuche" || visibleFelder.Length == 0;


            string sCustomFilter = "";
            // Same column split and AROEXT rewrite as the query-based constructor, but applied
            // only to the supplied complexFilterExpr.
            if(complexFilterExpr != null && complexFilterExpr.Count > 0)
            {

                List<FelderbeschrBase> lstIntFields = new List<FelderbeschrBase>();
                List<FelderbeschrBase> lstExtraFields = new List<FelderbeschrBase>();
                if (resultFelder != null && resultFelder.Length > 0)
                {
                    lstIntFields.AddRange(Array.FindAll(resultFelder, (v) => v._art == 5 || v._art == 6));
                    lstExtraFields.AddRange(Array.FindAll(resultFelder, (v) => v._art == 7 || v._art == 14 || v._art == 1));
                }

                if(visibleFelder != null && visibleFelder.Length > 0)
                {
                    lstIntFields.AddRange(Array.FindAll(visibleFelder, (v) => v._art == 5 || v._art == 6));
                    lstExtraFields.AddRange(Array.FindAll(visibleFelder, (v) => v._art == 7 || v._art == 14 || v._art == 1));
                }

                List<string> columnNamesIntern = new List<string>(lstIntFields.Select((s) => s._externName));    
                columnNamesIntern.AddRange(lstIntFields.Select(s => s.InternName));
                List<string> columnNamesExtra = new List<string>(lstExtraFields.Select((s) => s._externName));
                columnNamesExtra.AddRange(lstExtraFields.Select(s => s.InternName));


                sCustomFilter = IgGridResponseHelper.ApplyFilterExpr(complexFilterExpr, columnNamesIntern.ToArray(), columnNamesExtra.ToArray());

                sCustomFilter = sCustomFilter.Replace("AROEXT", "ARO");
            }


            string sCustomPagingOrderSQL = "";
            if (orderCollection != null && orderCollection.Count > 0)
                sCustomPagingOrderSQL = IgGridResponseHelper.BuildSortingSQL(orderCollection);
            if (!string.IsNullOrEmpty(sCustomPagingOrderSQL))
                sCustomPagingOrderSQL = " order by " + sCustomPagingOrderSQL;


            // A failure while building the table triggers a lookup that reports an unknown column
            // or sort field as KeyNotFoundException instead of the original error.
            try
            {
                BuildDataTable(pageIndex, pageIndex + pageSize, sCustomFilter, sCustomPagingOrderSQL, summeriesExpr, searchRevision, true, true);
            }
            catch(Exception ex)
            {
                try
                {

                    using (OdbcConnection s = new OdbcConnection(sttSettings.ConnStrUD))
                    {
                        s.Open();
                        // Checks against every field in FELDER plus the system fields, a wider set
                        // than the earlier mask-based check.
                        List<FelderbeschrBase> lstAvaileFields = new List<FelderbeschrBase>(GetAllFields(s));

                        List<string> columnNames = new List<string>();
                        if(vtResultCols?.Count > 0)
                            columnNames.AddRange(vtResultCols);
                        if (customSort?.Count > 0)
                            columnNames.AddRange(customSort.Select(f => f.Key));


                        foreach (var col in columnNames)
                        {
                            var tmpFB = lstAvaileFields.Find(f => f._externName?.ToUpper() == col?.ToUpper());
                            if (tmpFB == null)
                                throw new KeyNotFoundException("Die Feldbezeichnung '" + col + "' wurde im Archivsystem nicht gefunden!");
                        }

                    }

                }
                catch(Exception e)
                {
                    // Only KeyNotFoundException from the check escapes; any other error while
                    // checking is dropped so the original exception is rethrown below.
                    if (e is KeyNotFoundException)
                        throw e;
                }

                throw ex;
            }





        }




        /// <summary>
        /// Uses the full field list as result columns and leaves _FieldsFilter as it was.
        /// </summary>
        public void Initialze(common_cs.STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus)
        {

            InitializeSetting(sttSettings, fieldsDescription, revisionSearchModus);

            //Ergebnisspalten
            ResultColumns = fieldsDescription;

        }


        /// <summary>
        /// Resolves column and filter names against fieldsDescription; InitializeSetting runs first
        /// because both steps read _FieldsDescription.
        /// </summary>
        public void Initialze(common_cs.STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus, List<string> resultColumns, Dictionary<string, string> fieldsFilter)
        {


            InitializeSetting(sttSettings, fieldsDescription, revisionSearchModus);



            //Ergebnisspalten
            ResultColumnNames = resultColumns;

            //Filter
            BuildSQLFieldsFilter(fieldsFilter);

        }


        /// <summary>
        /// Takes already resolved columns and filter tuples as given; all constructors in this
        /// class use this overload.
        /// </summary>
        public void Initialze(common_cs.STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus, FelderbeschrBase[] resultColumns, Tuple<FelderbeschrBase, string>[] fieldsFilter)
        {


            InitializeSetting(sttSettings, fieldsDescription, revisionSearchModus);



            //Ergebnisspalten
            _ResultColumns = resultColumns;


            //Filter
            _FieldsFilter = fieldsFilter;

        }



        /// <summary>
        /// Only stores the three values; it opens no connection and checks nothing.
        /// </summary>
        private void InitializeSetting(common_cs.STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus)
        {
            _sttSettings = sttSettings;

            _RevisionSearchModus = revisionSearchModus;

            //Felder
            _FieldsDescription = fieldsDescription;

        }



        /// <summary>
        /// Creates a new SuchTabTypedPaging from the current columns, filters, limit and settings;
        /// limitFrom and limitTo bound the requested page, and bFillDataRows or bFillSummeryRows
        /// can switch either part off.
        /// </summary>
        public virtual SuchTabTypedPaging BuildDataTable(int limitFrom, int limitTo, string sCustomFilter, string customPagingOrderSQL, System.Collections.Specialized.NameValueCollection igSummeries = null, bool showRevision = true, bool bFillDataRows = true, bool bFillSummeryRows = true)
        {

                _ResultDataTable = new SuchTabTypedPaging(_ResultColumns, _FieldsFilter, sCustomFilter, _Limit, showRevision, _sttSettings, true, limitFrom, limitTo, customPagingOrderSQL, igSummeries, bFillDataRows, bFillSummeryRows);

                // Keeps the generated SQL for later inspection after the table is built.
                _SQLQuery = _ResultDataTable.SQLQuery;

                return _ResultDataTable;

        }



        /// <summary>
        /// Maps external names to descriptions by exact, case-sensitive match; the selected columns
        /// keep the list's order.
        /// </summary>
        private void BuildResultColumns(List<string> colNames)
        {

            // A list of zero or one name uses every field description as a result column.
            if (colNames.Count > 1)
            {

                List<FelderbeschrBase> listResultNames = new List<FelderbeschrBase>();
                foreach (string col in colNames)
                {

                    FelderbeschrBase item = Array.Find<FelderbeschrBase>(_FieldsDescription, f => f._externName == col);
                    // The first unmatched name ends the method, so _ResultColumns keeps its
                    // previous value and none of the matched names are applied.
                    if (item == null)
                        return;

                    listResultNames.Add(item);
                }


                _ResultColumns = listResultNames.ToArray();
            }
            else
            {
                _ResultColumns = _FieldsDescription;
            }



        }


        /// <summary>
        /// Copies the dictionary into tuples in enumeration order and delegates to the tuple
        /// overload; a null dictionary throws on Count.
        /// </summary>
        public void BuildSQLFieldsFilter(Dictionary<string, string> fieldsFilter)
        {

            int i = 0;
            var newKVP = new Tuple<string, string>[fieldsFilter.Count];
            foreach (KeyValuePair<string, string> kvp in fieldsFilter)
                newKVP[i++] = new Tuple<string, string>(kvp.Key, kvp.Value);

            BuildSQLFieldsFilter(newKVP);

        }

        /// <summary>
        /// Converts name/value pairs into description/value tuples for _FieldsFilter.
        /// </summary>
        public void BuildSQLFieldsFilter(Tuple<string, string>[] fieldsFilter)
        {
            List<Tuple<FelderbeschrBase, string>> filter = new List<Tuple<FelderbeschrBase, string>>();

            foreach (Tuple<string, string> kvp in fieldsFilter)
            {

                FelderbeschrBase fb;
                // "VOLLTEXT" in any casing gets a synthetic description of art 8, since it is not
                // an entry of _FieldsDescription.
                if (kvp.Item1.ToUpper() == "VOLLTEXT")
                {
                    fb = new FelderbeschrBase();
                    fb._externName = "Volltext";
                    fb._internName = "VOLLTEXT";
                    fb._art = 8;
                }
                else
                    fb = Array.Find<FelderbeschrBase>(_FieldsDescription, f => f._externName == kvp.Item1);

                // An unknown name ends the method, leaving _FieldsFilter unchanged and dropping
                // every pair collected so far.
                if (fb == null)
                    return;

                filter.Add(new Tuple<FelderbeschrBase, string>(fb, kvp.Item2));
            }



            _FieldsFilter = filter.ToArray();

        }



        /// <summary>
        /// Loads the search mask fields for the filter lookup and the visible and result fields,
        /// then resolves each filter key to a description. Returns true on success and false when a
        /// lookup fails with suppression on; without suppression a missing field throws
        /// KeyNotFoundException.
        /// </summary>
        public virtual bool GetResultColumns(string sConn, string sMaskName, string sMaskOwner, Dictionary<string, string> fieldsFilter, string[] customFTSearchFields, bool supressFieldNotFoundException, out FelderbeschrBase[] resultFelder, out Tuple<FelderbeschrBase, string>[] dataFilter, out FelderbeschrBase[] visibleFelder)
        {
            resultFelder = null;
            dataFilter = null;
            visibleFelder = null;


            try
            {

                //Felder für AnzeigeMask;
                FelderbeschrBase[] felderMask;
                using (OdbcConnection _conn = new OdbcConnection(sConn))
                {
                    // The connection serves only the mask and field queries; it is closed before
                    // the filter keys are resolved.
                    _conn.Open();

                   
                    felderMask = GetCustomSearchMaskFields(_conn, sMaskName, sMaskOwner);

                    // Explicit column names override the display mask: they are looked up in
                    // FELDER directly.
                    if (customFTSearchFields != null && customFTSearchFields.Length > 0)
                        GetAllFTSearchFields(customFTSearchFields, out visibleFelder, out resultFelder, _conn);
                    else
                        GetAllCustomMaskFields( sMaskName, sMaskOwner, out visibleFelder, out resultFelder, _conn);
                }

            FelderbeschrBase[] systemFelder = GetSystemFields();

            //Filter
            dataFilter = new Tuple<FelderbeschrBase, string>[fieldsFilter.Count];
            string[] fieldNames = fieldsFilter.Keys.ToArray();
            for (int i = 0; i < fieldNames.Length;i++)
            {
                var fb = null as FelderbeschrBase;
                string fn = fieldNames[i].ToUpper();
                // VOLLTEXT (art 8) and ARO (art 4) are not mask fields, so synthetic descriptions
                // are built; keys are upper-cased first, so "aro" matches too.
                if (fn == "VOLLTEXT")
                {
                    fb = new FelderbeschrBase();
                    fb._externName = fieldNames[i];
                    fb._internName = fieldNames[i].ToUpper();
                    fb._art = 8;
                }


                if (fb == null && fn == "ARO")
                {
                    fb = new FelderbeschrBase();
                    fb._externName = fieldNames[i];
                    fb._internName = fieldNames[i].ToUpper();
                    fb._art = 4;
                }

                    // Lookup order is search mask fields, system fields, result fields; the first
                    // match by internal name wins.
                    var filterFieldIntern = FelderbeschrBase.GetFieldname2Description(fn);

                    if (fb == null) fb = Array.Find<FelderbeschrBase>(felderMask, f => f.InternName == filterFieldIntern);
                    if (fb == null) fb = Array.Find(systemFelder, f => f.InternName == filterFieldIntern);
                    if (fb == null) fb = Array.Find(resultFelder, f => f.InternName == filterFieldIntern);
                    if (fb == null)
                    {
                        if (supressFieldNotFoundException)
                            return false;
                        else
                            throw new KeyNotFoundException("Die Feld-Bezeichnung '" + fn + "' wurde im Archivsystem nicht gefunden!");
                    }


                // dataFilter keeps the dictionary's key order, so index i matches fieldNames[i].
                dataFilter[i] = new Tuple<FelderbeschrBase, string>(fb, fieldsFilter[fieldNames[i]]);
            }

            }
            catch (Exception ex)
            {
                // A KeyNotFoundException is rethrown unless suppressed; any other exception,
                // including one from a null fieldsFilter, returns false with the out values
                // possibly half filled.
                if (!supressFieldNotFoundException && ex is KeyNotFoundException)
                    throw ex;
                else
                    return false;
            }


            return true;

        }





        /// <summary>
        /// Reads the fields of a search mask in POS order; rows with KUERZEL '**' apply to every
        /// user. System fields are reused by external name; other names get a new description with
        /// a normalized internal name and an adjusted art.
        /// </summary>
        public static FelderbeschrBase[] GetCustomSearchMaskFields(OdbcConnection conn, string sMaskName, string sUserName)
        {
            List<FelderbeschrBase> resultFelder = new List<FelderbeschrBase>(GetSystemFields());

            List<FelderbeschrBase> distinctFields = new List<FelderbeschrBase>();

            OdbcCommand commandFFelder;
            commandFFelder = new OdbcCommand("select distinct SYS_SUCHMASKE.FELDNAME as NAME, FELDER_.ART, FELDER_.MTAB, POS FROM  SYS_SUCHMASKE left join \r\n" +
                "(select NAME, ART, min(TAB) as MTAB from FELDER  group by NAME, ART ) as FELDER_ on \r\n" +
                "SYS_SUCHMASKE.FELDNAME=FELDER_.NAME \r\n" +
                "where MASKNAME=? and (KUERZEL=? or KUERZEL='**') order by POS", conn);

            // ODBC binds "?" placeholders by position, so the mask name must be added before the
            // user code.
            commandFFelder.Parameters.AddWithValue("", sMaskName ?? "");
            commandFFelder.Parameters.AddWithValue("", sUserName ?? "");

            using (OdbcDataReader dbReader = commandFFelder.ExecuteReader())
            {

            while (dbReader.Read())
            {
                string sFName = dbReader["NAME"].ToString();
                FelderbeschrBase newField = resultFelder.Find(f => f._externName == sFName);
                if (newField == null)
                {
                    var oArt = dbReader["ART"];
                    // The left join leaves ART null when the mask names a field absent from
                    // FELDER; such rows are skipped.
                    if (oArt == null || oArt == DBNull.Value)
                    {
                        continue;
                    }

                    // MTAB is the lowest TAB value of the field, which GetArtByTabAndArtValues
                    // uses to refine art 4.
                    int iArt = GetArtByTabAndArtValues((int)dbReader["ART"], (int)dbReader["MTAB"]);

                    newField = new FelderbeschrBase(sFName, UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sFName), iArt);
                   

                }


                // A field that appears twice, e.g. under several POS values, is kept only at its
                // first position, judged by internal name.
                if (!distinctFields.Exists(f => f.InternName == newField.InternName))
                    distinctFields.Add(newField);





            }

            }

            FelderbeschrBase[] fixedFelder = distinctFields.ToArray();

            return fixedFelder;


        }


        /// <summary>
        /// Hidden technical fields come first, then the visible system fields; each call returns a
        /// new array, so callers may reorder it.
        /// </summary>
        public static FelderbeschrBase[] GetSystemFields()
        {
            List<FelderbeschrBase> lstSysFields = new List<FelderbeschrBase>();
            lstSysFields.Add(new FelderbeschrBase("UID_THIS", 4));
            lstSysFields.Add(new FelderbeschrBase("UID_BASE", 4));
            lstSysFields.Add(new FelderbeschrBase("UID_HEFT", 4));
            lstSysFields.Add(new FelderbeschrBase("CHILD_COUNT", 5));
            lstSysFields.Add(new FelderbeschrBase("ARO", 4));
            lstSysFields.Add(new FelderbeschrBase("SYS_TSA", 14));
            lstSysFields.AddRange(GetVisibleSystemFields());

            return lstSysFields.ToArray();
        }


        /// <summary>
        /// External and internal names differ here, e.g. "Archivordner" is AROEXT, which is why the
        /// filter code rewrites AROEXT to ARO.
        /// </summary>
        public static FelderbeschrBase[] GetVisibleSystemFields()
        {
            return new FelderbeschrBase[] { new FelderbeschrBase("Archivar", "FULLNAME", 4),new FelderbeschrBase("A_Datum", "A_DATUM", 1),new FelderbeschrBase("A_Name", "A_NAME", 3),new FelderbeschrBase("A_Zeit", "A_ZEIT", 3),new FelderbeschrBase("Sys.-Status", "SYS_STATUS", 6), new FelderbeschrBase("Sperre", "LOCK_MODE", 6), new FelderbeschrBase("Archivordner", "AROEXT", 4), new FelderbeschrBase("Verlinkungen", "DOC_LINK", 6), new FelderbeschrBase("Original", "HAS_ORIGIN", 6) };
        }

        /// <summary>
        /// Journal variant of GetSystemFields without UID_HEFT and SYS_TSA.
        /// </summary>
        public static FelderbeschrBase[] GetJounrnalSystemFields(Dralalio.Context.FIBU fibu)
        {
            List<FelderbeschrBase> lstSysFields = new List<FelderbeschrBase>();
            lstSysFields.Add(new FelderbeschrBase("UID_THIS", 4));
            lstSysFields.Add(new FelderbeschrBase("UID_BASE", 4));
            lstSysFields.Add(new FelderbeschrBase("CHILD_COUNT", 5));
            lstSysFields.Add(new FelderbeschrBase("ARO", 4));
            lstSysFields.AddRange(GetJournalVisibleSystemFields(fibu));

            return lstSysFields.ToArray();
        }


        /// <summary>
        /// Booking fields followed by the split booking fields; display names such as "Gegenkonto"
        /// appear twice but map to distinct internal names (GKONTO and SPLIT_GKONTO).
        /// </summary>
        public static FelderbeschrBase[] GetJournalVisibleSystemFields(Dralalio.Context.FIBU fibu)
        {
            List<UAManagement.Archiv.FelderbeschrBase> systemFields = new List<UAManagement.Archiv.FelderbeschrBase>(new FelderbeschrBase[]{new FelderbeschrBase("Datum", "BELEGDATUM", 1),
                                new FelderbeschrBase("Brutto", "BRUTTO", 5),
                                new FelderbeschrBase("SH", "SH", 4),
                                new FelderbeschrBase("BU", "SL_BU", 6),
                                new FelderbeschrBase("Konto", "KONTO", 6),
                                new FelderbeschrBase("Konto Bez.", "KONTO_BEZ_", 4),

                                new FelderbeschrBase("Gegenkonto", "GKONTO", 6),
                                new FelderbeschrBase("Belegfeld 1", "BELEGFELD1", 4),
                                new FelderbeschrBase("Text", "BUTEXT", 4),
                                new FelderbeschrBase("GKonto Bez.", "GKONTO_BEZ_", 4),
                                new FelderbeschrBase("Kost 1", "KOST1", 4),
                                new FelderbeschrBase("Kost 2", "KOST2", 4),
                                new FelderbeschrBase("Kostmenge", "KOSTMENGE", 4),
                                new FelderbeschrBase("Belegfeld 2", "BELEGFELD2", 4),
                                new FelderbeschrBase("Kost 1 Bez.", "KOST_1_BEZ_", 4),
                                new FelderbeschrBase("USt-ID", "UST_ID", 4),
                                new FelderbeschrBase("Kost 2 Bez.", "KOST_2_BEZ_", 4),

                                new FelderbeschrBase("A_Datum", "A_DATUM", 1),
                                new FelderbeschrBase("A_Zeit", "A_ZEIT", 3),
                                new FelderbeschrBase("A_Name", "A_NAME", 3),
                                new FelderbeschrBase("Archivordner", "AROEXT", 4)


            });

            // Only the Business variant has the business number column, placed before the split
            // fields.
            if (fibu == Dralalio.Context.FIBU.Business)
                systemFields.Add(new FelderbeschrBase("Betrieb-Nr.", "BETRIEB", 6));

            systemFields.AddRange(
                                new FelderbeschrBase[]
                                { 
                                    new FelderbeschrBase("Gegenkonto", "SPLIT_GKONTO", 6),
                                    new FelderbeschrBase("BU", "SPLIT_SL_BU", 6),
                                    new FelderbeschrBase("GKonto Bez.", "SPLIT_GKONTO_BEZ", 4),
                                    new FelderbeschrBase("Brutto", "SPLIT_BRUTTO", 5),
                                    new FelderbeschrBase("Netto", "SPLIT_NETTO", 5),
                                    new FelderbeschrBase("MWST", "SPLIT_MWST", 5),
                                    new FelderbeschrBase("Text", "SPLIT_BUTEXT", 4),

                                    new FelderbeschrBase("Kost 1", "SPLIT_KOST1", 4),
                                    new FelderbeschrBase("Kost 2", "SPLIT_KOST2", 4),
                                    new FelderbeschrBase("Kostmenge", "SPLIT_KOSTMENGE", 4),
                                    new FelderbeschrBase("Kost 1 Bez.", "SPLIT_KOST_1_BEZ_", 4),
                                    new FelderbeschrBase("Belegfeld 2", "SPLIT_BELEGFELD2", 4),
                                    new FelderbeschrBase("Kost 2 Bez.", "SPLIT_KOST_2_BEZ", 4),

                                    new FelderbeschrBase("Split Nr.", "SPLIT_SPLITNR", 6)
                                }
                           );
                          

            return systemFields.ToArray();
        }


        /// <summary>
        /// Result fields are the display mask's fields, or every FELDER field when the mask is
        /// empty, with any system field missing by internal name put in front.
        /// </summary>
        private static void GetAllCustomMaskFields(string sMaskName, string sMaskOwner, out FelderbeschrBase[] visibleFelder, out FelderbeschrBase[] resultFelder, OdbcConnection conn)
        {
            //Felder für Ergebnisanzeige
            resultFelder = null;

            FelderbeschrBase[] systemFields = GetSystemFields();

                visibleFelder = GetCustomResultMaskFields(conn, sMaskName, sMaskOwner);

            List<FelderbeschrBase> distinctFields;


            if (visibleFelder == null || visibleFelder.Length == 0)
            {
                distinctFields = new List<FelderbeschrBase>(GetAllFields(conn));
            }
            else
            {
                distinctFields = new List<FelderbeschrBase>(visibleFelder);
            }


            // Reversing before inserting each item at index 0 keeps the original order: system
            // fields A, B, C are inserted as C, then B, then A, giving A, B, C at the head.
            Array.Reverse(systemFields);
            foreach (FelderbeschrBase fb in systemFields)
            {
                if (!distinctFields.Exists(f => f.InternName == fb.InternName))
                    distinctFields.Insert(0, fb);
            }

            resultFelder = distinctFields.ToArray();

        }




        /// <summary>
        /// Same merge as GetAllCustomMaskFields, but the visible set is the named fields looked up
        /// in FELDER, which already begins with the system fields.
        /// </summary>
        private static void GetAllFTSearchFields(string[] fields, out FelderbeschrBase[] visibleFelder, out FelderbeschrBase[] resultFelder, OdbcConnection conn)
        {
            //Felder für Ergebnisanzeige
            resultFelder = null;


            FelderbeschrBase[] systemFields = GetSystemFields();

            visibleFelder = GetAllFields(conn, fields);

            List<FelderbeschrBase> distinctFields;


            if (visibleFelder == null || visibleFelder.Length == 0)
            {
                distinctFields = new List<FelderbeschrBase>(GetAllFields(conn));
            }
            else
            {
                distinctFields = new List<FelderbeschrBase>(visibleFelder);
            }


            Array.Reverse(systemFields);
            foreach (FelderbeschrBase fb in systemFields)
            {
                if (!distinctFields.Exists(f => f.InternName == fb.InternName))
                    distinctFields.Insert(0, fb);
            }

            resultFelder = distinctFields.ToArray();

        }


        /// <summary>
        /// Same query and rules as GetCustomSearchMaskFields, but reading the display mask table
        /// SYS_ANZEIGEMASKE; fields missing from FELDER are skipped.
        /// </summary>
        public static FelderbeschrBase[] GetCustomResultMaskFields(OdbcConnection conn, string sMaskName, string sUserName)
        {
            FelderbeschrBase[] systemFb = GetSystemFields();
            List<FelderbeschrBase> resultFelder = new List<FelderbeschrBase>();

            List<FelderbeschrBase> distinctFields = new List<FelderbeschrBase>();

            OdbcCommand commandFFelder;
            commandFFelder = new OdbcCommand("select distinct SYS_ANZEIGEMASKE.FELDNAME as NAME, FELDER_.ART, FELDER_.MTAB, POS FROM  SYS_ANZEIGEMASKE left join \r\n" +
                "(select NAME, ART, min(TAB) as MTAB from FELDER  group by NAME, ART) as FELDER_\r\n" +
                "on SYS_ANZEIGEMASKE.FELDNAME=FELDER_.NAME \r\n" +
                "where MASKNAME=? and (KUERZEL=? or KUERZEL='**') order by POS", conn);

            commandFFelder.Parameters.AddWithValue("", sMaskName ?? "");
            commandFFelder.Parameters.AddWithValue("", sUserName ?? "");

            using (OdbcDataReader dbReader = commandFFelder.ExecuteReader())
            {

            while (dbReader.Read())
            {
                string sFName = dbReader["NAME"].ToString();


                FelderbeschrBase newField = Array.Find(systemFb, f => f._externName == sFName);
                if (newField == null)
                {
                    var oArt = dbReader["ART"];
                    if (oArt == null || oArt == DBNull.Value)
                    {
                        //die Archivmaske ist korrupt. Gehe zum nächsten Datensatz

                        continue;
                    }

                    int iArt = GetArtByTabAndArtValues((int)dbReader["ART"], (int)dbReader["MTAB"]);

                    newField = new FelderbeschrBase(sFName, UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sFName), iArt);


                }


                if (!distinctFields.Exists(f => f.InternName == newField.InternName))
                    distinctFields.Add(newField);





            }

            }

            FelderbeschrBase[] fixedFelder = distinctFields.ToArray();

            return fixedFelder;



        }

        /// <summary>
        /// Returns the system fields followed by every distinct FELDER name except VOLLTEXT; names
        /// grouped under several ART values yield one entry, the first row read.
        /// </summary>
        public static FelderbeschrBase[] GetAllFields(OdbcConnection conn)
        {


            OdbcCommand commandFFelder2;


            FelderbeschrBase[] systemFields = GetSystemFields();

            List<FelderbeschrBase> distinctFields = new List<FelderbeschrBase>(systemFields);

            commandFFelder2 = new OdbcCommand("select distinct FELDER.NAME, FELDER.ART, min(TAB) as MTAB FROM FELDER where NAME<>'VOLLTEXT' group by NAME, ART", conn);

            using (OdbcDataReader dbReader2 = commandFFelder2.ExecuteReader())
            {

            while (dbReader2.Read())
            {
                string sFName = dbReader2["NAME"].ToString();
                // A FELDER name equal to a system field's external name resolves to that system
                // field, which the dedup step then drops because the list already holds it.
                FelderbeschrBase newField = Array.Find(systemFields, f => f._externName == sFName);
                if (newField == null)
                {
                    int iArt2 = GetArtByTabAndArtValues((int)dbReader2["ART"], (int)dbReader2["MTAB"]);

                    newField = new FelderbeschrBase(sFName, UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sFName), iArt2);
                }



                if (!distinctFields.Exists(f => f.InternName == newField.InternName))
                    distinctFields.Add(newField);



            }

            }

            FelderbeschrBase[] fixedFelder = distinctFields.ToArray();
            return fixedFelder;



        }

        /// <summary>
        /// Only builds the SQL text: the user code is upper-cased and stripped of non-word
        /// characters to form the folder table name, e.g. "ab-c" gives ABC_ORDNER, so only
        /// identifier characters reach the statement.
        /// </summary>
        public static string GetSQLCommand4AllSearchableFieldsByUser(string sUserKuerzel)
        {
      

            //Belegt alle Felder für die Suche
            //Belegt die Felder für die Anzeigenmaske
            //Dazu müssen alle Up-Tabellen (Archivordner) ausgelesen werden

            string sSQL = "SELECT distinct NAME, ART , min(TAB) as MTAB   \r\n" +
                "  FROM FELDER \r\n" +
                "inner join " + Regex.Replace(sUserKuerzel.ToUpper(), @"[^\w]", "") + "_ORDNER usrord on  usrord.ARO = FELDER.ARO\r\n" +
                "where NAME<>'A_Name' and NAME<>'A_Datum' and NAME<>'A_Zeit'\r\n" +
                "group by  NAME, ART\r\n" +
                "order by NAME";


            return sSQL;



        }

        
        /// <summary>
        /// Refines a FELDER art from the TAB bit mask; art 4 with bit 2 becomes 18, else art 4 with
        /// bit 8 becomes 17, and every other art is returned unchanged. TAB 10 has both bits and
        /// gives 18 because bit 2 is checked first; TAB 8 gives 17.
        /// </summary>
        public static int GetArtByTabAndArtValues(int art, int iTab)
        {
            int _iArt = art;

            if (art == 4 && ((iTab & 2) != 0))
                _iArt = 18;
            else if (art == 4 && ((iTab & 8) != 0))
                _iArt = 17;
            else if (art == 5)
                _iArt = 5;

            else
                    _iArt = art;

            return _iArt;
        }


        /// <summary>
        /// Like GetAllFields but restricted to the given names, passed as ODBC parameters rather
        /// than spliced into the SQL.
        /// </summary>
        public static FelderbeschrBase[] GetAllFields(OdbcConnection conn, string[] fieldNames)
        {


            OdbcCommand commandFFelder2;


            FelderbeschrBase[] systemFields = GetSystemFields();

            List<FelderbeschrBase> distinctFields = new List<FelderbeschrBase>(systemFields);

            string sFieldNames = "";

            // Builds one placeholder per name, e.g. three names give "? , ? , ?".
            for (int i = 0; i < fieldNames.Length; i++)
                sFieldNames += (i > 0 ? " , " : "") + "?";

            commandFFelder2 = new OdbcCommand(string.Format("select distinct FELDER.NAME, FELDER.ART, min(TAB) as MTAB FROM FELDER where NAME<>'VOLLTEXT' and NAME in ({0}) group by NAME, ART", sFieldNames), conn);

            // Parameters are added in array order to match the positional placeholders; null names
            // are bound as empty strings.
            foreach (string fieldName in fieldNames)
                commandFFelder2.Parameters.AddWithValue("", fieldName ?? "");


            using (OdbcDataReader dbReader2 = commandFFelder2.ExecuteReader())
            {

            while (dbReader2.Read())
            {
                string sFName = dbReader2["NAME"].ToString();
                FelderbeschrBase newField = Array.Find(systemFields, f => f._externName == sFName);
                if (newField == null)
                {
                    int iArt2 = GetArtByTabAndArtValues((int)dbReader2["ART"], (int)dbReader2["MTAB"]);

                    newField = new FelderbeschrBase(sFName, UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sFName), iArt2);
                }



                // Deduplication by internal name keeps the system fields first and drops repeats
                // of the same name.
                if (!distinctFields.Exists(f => f.InternName == newField.InternName))
                    distinctFields.Add(newField);



            }

            }

            FelderbeschrBase[] fixedFelder = distinctFields.ToArray();
            return fixedFelder;
        }

    }
}
