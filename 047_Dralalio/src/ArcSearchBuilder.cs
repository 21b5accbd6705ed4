using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement.Archiv;
using System.Collections.Specialized;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.Common;
using System.Linq;
using common_cs;

namespace Dralalio
{
    /// <summary>
    /// DataView over a search result that keeps the system context, so each per-row lookup can
    /// reach the archive database through ConnStrUD.
    /// </summary>
    public class ArcResultDataView : DataView
    {
        CSystemContext _systemContext;

        public ArcResultDataView(DataTable dataTable, CSystemContext systemContext) : base(dataTable)
        {
            _systemContext = systemContext;
        }

        /// <summary>
        /// Get all BLOB filenames of the current row.
        /// </summary>
        /// <param name="rowIndex">Index value of current row</param>
        /// <returns>Null, if UID_Heft column is empty, otherwise array of strings</returns>
        public string[] GetBinaryDocFileNames(int rowIndex)
        {            
            // rowIndex must lie in 0..Count-1. Any other value throws before a connection is
            // opened.
            if (base.Count <= rowIndex || rowIndex < 0)
                throw new ArgumentOutOfRangeException();

            // The using block disposes the connection on every path, including the early null
            // return.
            using (OdbcConnection conn = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                // A DBNull in UID_HEFT turns into an empty string here, so a row without a value
                // gives null instead of an exception.
                string uid_heft = base[rowIndex]["UID_HEFT"].ToString();
                if (string.IsNullOrEmpty(uid_heft))
                    return null;
                else
                    return Archive.GetBinaryDocFileNames(uid_heft, conn);
            }
        }

        /// <summary>
        /// Returns null when UID_THIS is empty or DBNull. Otherwise Archive receives the connection
        /// string itself, and this method opens no connection of its own.
        /// </summary>
        public LikedDocInfo[] GetLinkedDocuments(int rowIndex)
        {
            if (base.Count <= rowIndex || rowIndex < 0)
                throw new ArgumentOutOfRangeException();
            string uid_this = base[rowIndex]["UID_THIS"].ToString();
            if (string.IsNullOrEmpty(uid_this))
                return null;
            else
                return Archive.GetLinkedDocuments(uid_this, _systemContext.Data.DBContext.ConnStrUD);
        }

        public bool ExistLinkedDocuments(int rowIndex)
        {
            if (base.Count <= rowIndex || rowIndex < 0)
                throw new ArgumentOutOfRangeException();
            // Unboxing cast: DOC_LINK must hold a boxed Int32, otherwise InvalidCastException is
            // thrown (DBNull included). Any value other than 1 counts as no links.
            return (int)base[rowIndex]["DOC_LINK"] == 1;
        }
    }

    /// <summary>
    /// Fluent builder. Each step writes into _Config and returns this under a narrower interface,
    /// so the return types decide which step may follow.
    /// </summary>
    public class ArcSearchBuilder : ISearchBuilder, IResultColumnExtendedBuilder, IFilterExtendedBuilder, ILimitExtendedBuilder, ICompleteSearchBuilder, ICompletePagingSearchBuilder
    {
        #region [- Klassenvariablen -]

        /// <summary>
        /// Enthaelt alle fuer eine vollstaendige Datenbanksuche noetigen Parameter
        /// wie z.B.: Auswahl der Filterspalten, die anzuzeigenden Spalten, 
        /// die Paging-Parameter, usw.
        /// </summary>
        private ArcSearchConfig _Config;

        private CUserContext _UserContext;

        #endregion
        #region [- Konstruktoren -]

        /// <summary>
        /// Create() must be called before any other member, because _Config stays null until then.
        /// </summary>
        internal ArcSearchBuilder(CUserContext userContet)
        {
            _UserContext = userContet;
        }

        #endregion

        #region [- Nur interne Funktionen -]

        /// <summary>
        /// Replaces the whole configuration, so every earlier setting is dropped and the instance
        /// can be reused for a new search.
        /// </summary>
        public ISearchBuilder Create()
        {
            _Config = new ArcSearchConfig();
            return this;
        }

        /// <summary>
        /// Runs one search from the current _Config. The three system flags are read again on every
        /// call. The last ArcSearch argument is (PageIndex + 1) * PageSize: after WithPaging(50) it
        /// is (0 + 1) * 50 = 50, and after WithNoLimit it is 9999.
        /// </summary>
        private ArcResultDataView ExecuteQuery()
        {
            //Lese die minimalen globalen Einstellungen :(
            bool frm, uaViewLimitLastYear, uvSearchLikeHint;
            // This connection only reads the flags and is closed before the search runs. ArcSearch
            // gets the connection string through sttSettings.
            using (OdbcConnection conn = new OdbcConnection(_UserContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                frm = CSystemContextData.GetSystemBooleanProperty("FR", conn, false);
                uaViewLimitLastYear = CSystemContextData.GetSystemBooleanProperty("UA_VIEW_LAST_YEAR_LIMIT", conn, false);
                uvSearchLikeHint = CSystemContextData.GetSystemBooleanProperty("UV_SEARCH_LIKE_HINT", conn, false);
            }

            //Uebergebe die glob. Einstellungen an die interne Struct
            STT_GLB_SETTINGS sttSettings = new STT_GLB_SETTINGS()
            {
                ConnStrUD = _UserContext.Data.SystemContext.Data.DBContext.ConnStrUD,
                DbType = _UserContext.Data.SystemContext.Data.DBContext.DbType,
                FieldRightEnabled = frm,
                UA_VIEW_LAST_YEAR_LIMIT = uaViewLimitLastYear,
                UV_SEARCH_LIKE_HINT = uvSearchLikeHint,
                StrKuerzel = _UserContext.Data.StrKuerzel,
                ShowFibuDeleted = false
            };

            //Überschreibe die default Einstellungen durch die
            //die im SEARCH-Objekt gefundenen
            if (_Config.ShowFibuDeleted.HasValue)
                sttSettings.ShowFibuDeleted = _Config.ShowFibuDeleted.Value;
            if (_Config.LastYearLimit.HasValue)
                sttSettings.UA_VIEW_LAST_YEAR_LIMIT = _Config.LastYearLimit.Value;

            //UV System Felder
            sttSettings.UVStandardFieldSettings = UV_SYSFIELDS.All; //Default;
            // All applies unless WithSystemColumns supplied a non-null value.
            if (_Config.SystemFields.HasValue)
                sttSettings.UVStandardFieldSettings = _Config.SystemFields.Value;

            //Suche die letzte Revision
            bool revisionSearchModus = true;
            // Defaults to true (last revision) unless WithGlobalFilterOption set SearchRevision.
            // Per the ArcSearchJournal parameter docs, false searches the first revision.
            if (_Config.SearchRevision.HasValue)
                revisionSearchModus = _Config.SearchRevision.Value;

            //Erstelle nach der zuvor ermittelten Konfiguration
            //noch diese eine Suche, und gibt das Ergebnis zurueck
            ArcSearch search = new ArcSearch(
                                    _Config.ColumnProfileName,
                                   _Config.PageIndex,
                                   _Config.PageSize,
                                   _Config.SimpleFieldsFilter,
                                   new List<string>(_Config.ColumnNames),
                                   _Config.ComplexFilterExpr,
                                   _Config.CustomSort,
                                   _Config.SummeriesExpr,
                                   revisionSearchModus,
                                   sttSettings,
                                (_Config.PageIndex + 1) * _Config.PageSize
                            );

            // The view receives the system context, not the user context.
            return new ArcResultDataView(search.ResultDataTable, _UserContext.Data.SystemContext);
        }

        #endregion

        #region [- ISearchBuilder Members -]

        /// <summary>
        /// Führt die Suche aus
        /// </summary>
        public ArcResultDataView Execute()
        {
            return ExecuteQuery();
        }

        public ArcResultDataView MoveToPage(int pageIdx)
        {
            // Stores a row offset, not a page number, clamped at 0. With PageSize 50 and pageIdx
            // 2, PageIndex becomes 100, and ExecuteQuery then passes (100 + 1) * 50 = 5050 as its
            // last argument.
            _Config.PageIndex = Math.Max(pageIdx * _Config.PageSize, 0);
            return ExecuteQuery();
        }

        /// <summary>
        /// Leaves ColumnNames as it is, which is an empty array unless set earlier.
        /// </summary>
        public IResultColumnExtendedBuilder WithAllCustomColumns()
        {
            return this;
        }

        /// <summary>
        /// Does not clear filters that were set earlier.
        /// </summary>
        public ILimitExtendedBuilder WithNoFilter()
        {
            return this;
        }

        public IResultColumnExtendedBuilder WithColumnsProfile(string columnProfileName)
        {
            _Config.ColumnProfileName = columnProfileName;
            return this;
        }

        public IResultColumnExtendedBuilder WithCustomColumns(string[] columnNames)
        {
            // Stored by reference. ExecuteQuery copies it into a new list only when the search
            // runs.
            _Config.ColumnNames = columnNames;
            return this;
        }

        public ILimitExtendedBuilder WithComplexFilterExpr(NameValueCollection complexFilterExpr)
        {
            _Config.ComplexFilterExpr = complexFilterExpr;
            return this;
        }

        public ICompleteCondition WithConditionBuilder()
        {
            // The condition builder loads all field descriptions with its own connection. Its
            // filters reach _Config only when Complete() calls SetFilter.
            ConditionBuilder condBuilder = new ConditionBuilder(this, _UserContext.Data.SystemContext);
            return condBuilder;
        }

        public IFilterExtendedBuilder WithCustomOrder(Dictionary<string, SORT_ORDER> customSort)
        {
            _Config.CustomSort = customSort;
            return this;
        }

        public IResultColumnExtendedBuilder WithGlobalFilterOption(bool? showFibuDeleted, bool? lastYearLimit, bool? searchRevision)
        {
            // A null argument keeps the earlier value, so options can be set one at a time across
            // calls.
            if (showFibuDeleted != null)
                _Config.ShowFibuDeleted = showFibuDeleted.Value;
            if (lastYearLimit != null)
                _Config.LastYearLimit = lastYearLimit.Value;
            if (searchRevision != null)
                _Config.SearchRevision = searchRevision.Value;

            return this;
        }

        /// <summary>
        /// Sucht nach Optionen die die Anzahl der zu liefernden Einträge für den Aufruf einschränken.
        /// </summary>
        public ICompleteSearchBuilder WithLimit(int limit)
        {
            // Always starts at the first page, discarding any offset from MoveToPage.
            _Config.PageIndex = 0;
            _Config.PageSize = limit;
            return this;
        }

        public IResultColumnExtendedBuilder WithNoCustomColumns()
        {
            //Bei den ausgiebigen Tests wurde in Datenbanksuchmasken auch nie
            //KEINE Spalten gesucht:
            //üBergib deshalb als Spaltenname ein A_NAME
            _Config.ColumnNames = new string[] { "A_Name" };
            return this;
        }

        public ICompleteSearchBuilder WithNoLimit()
        {
            // Uses 9999 as the page size at page index 0.
            WithLimit(9999);
            return this;
        }

        public ICompletePagingSearchBuilder WithPaging(int pageSize)
        {
            // Writes the same settings as WithLimit. Only the returned interface differs.
            _Config.PageIndex = 0;
            _Config.PageSize = pageSize;
            return this;
        }

        public ILimitExtendedBuilder WithSimpleFilterExpr(Dictionary<string, string> simpleFieldsFilter)
        {
            _Config.SimpleFieldsFilter = simpleFieldsFilter;
            return this;
        }

        public ISearchBuilder WithSummeryColumns(NameValueCollection summeriesExpr)
        {
            _Config.SummeriesExpr = summeriesExpr;
            return this;
        }

        /// <summary>
        /// Sucht nach Optionen die im Ergebnis auch eingeblendet werden sollen
        /// wie z.B. UV3_Geändert usw.
        /// </summary>
        public ISearchBuilder WithSystemColumns(UV_SYSFIELDS? systemFields)
        {
            // null keeps the earlier value or the SYS_OLDALL default.
            if (systemFields != null)
                _Config.SystemFields = systemFields;
            return this;
        }

        public IFilterExtendedBuilder WithUVStdOrder()
        {
            // Dictionary.Add throws ArgumentException if SYS_TSA is already a key, for example
            // after a second call or when WithCustomOrder already contains it. It also changes the
            // dictionary passed to WithCustomOrder, because that dictionary is stored by
            // reference.
            _Config.CustomSort.Add("SYS_TSA", SORT_ORDER.DESC);
            return this;
        }

        #endregion

        /// <summary>
        /// Replaces both filters, including any set through WithSimpleFilterExpr or
        /// WithComplexFilterExpr.
        /// </summary>
        public void SetFilter(Dictionary<string, string> simpleFilter, NameValueCollection complexFilter)
        {
            _Config.SimpleFieldsFilter = simpleFilter;
            _Config.ComplexFilterExpr = complexFilter;
        }
    }

    /// <summary>
    /// Enthaelt versch. Optionen die der ArcSearch-Klasse uebergeben werden.
    /// </summary>
    /// <remarks>Dadurch muss die Anzahl der Paramter der ArcSearch-Klasse
    /// nicht erhöht werden.</remarks>
    internal class ArcSearchConfig
    {
        /// <summary>
        /// For each nullable option, null means "not set", and ExecuteQuery then uses its own
        /// default.
        /// </summary>
        internal bool? ShowFibuDeleted;
        internal bool? LastYearLimit;
        internal bool? SearchRevision;
        internal UV_SYSFIELDS? SystemFields;
        internal string ColumnProfileName = "";
        internal string[] ColumnNames = new string[0];
        /// <summary>
        /// Both stay 0 until WithLimit, WithPaging or WithNoLimit runs, and then (0 + 1) * 0 = 0
        /// reaches ArcSearch.
        /// </summary>
        internal int PageIndex;
        internal int PageSize;
        internal NameValueCollection ComplexFilterExpr = new NameValueCollection();
        internal Dictionary<string, string> SimpleFieldsFilter = new Dictionary<string, string>();
        internal Dictionary<string, SORT_ORDER> CustomSort = new Dictionary<string, SORT_ORDER>();
        internal NameValueCollection SummeriesExpr = new NameValueCollection();
    }

    /// <summary>
    /// ArcSearch over journal entries. Result columns come from the journal system fields, not from
    /// a mask.
    /// </summary>
    public class ArcSearchJournal : ArcSearch
    {
        #region [- Konstruktoren -]

        public ArcSearchJournal(NameValueCollection queryCollection, STT_GLB_SETTINGS sttSettings)
            : base(queryCollection, sttSettings)
        {
        }

        /// <summary>
        /// Erstellt ein Suchobjekt das wir in Masken anwenden können um die gefundenen
        /// Treffer in einem Grid aufbereiten können. Hierbei ist die Ausgabeverwaltung
        /// ausgeklammert worden ((d.h. das Gerät wird nur ermittelt, es wird keine
        /// Information ausgegeben)
        /// </summary>
        public ArcSearchJournal(STT_GLB_SETTINGS sttSettings,
                               FelderbeschrBase[] fieldsDescription,
                               bool revisionSearchModus,
                               FelderbeschrBase[] resultColumns,
                               Tuple<FelderbeschrBase, string>[] fieldsFilter,
                               int limitFrom,
                               int limitTo,
                               string sCustomFilter,
                               string customPagingOrderSQL,
                               int maxLimit,
                               NameValueCollection igSummeries = null,
                               bool showRevision = true,
                               bool bFillDataRows = true,
                               bool bFillSummeryRows = true)
            : base(sttSettings, fieldsDescription, revisionSearchModus, resultColumns, fieldsFilter, limitFrom, limitTo, sCustomFilter, customPagingOrderSQL, maxLimit, igSummeries, showRevision, bFillDataRows, bFillSummeryRows)
        {
        }

        /// <summary>
        /// Erstellt ein Suchobjekt das wir in Masken anwenden können um die gefundenen
        /// Treffer in einem Grid aufbereiten können. Hierbei ist die Ausgabeverwaltung
        /// ausgeklammert worden ((d.h. das Gerät wird nur ermittelt, es wird keine
        /// Information ausgegeben)
        /// </summary>
        /// <param name="fieldFilter">Filter Felder mit Inhalten z.B.. RNR=2001%</param>
        /// <param name="maskName">Maske auf deren Basis gesucht wird</param>
        /// <param name="resultFelder">Die gefundenen Feldbeschreibungen die im Ergebnis vorhanden sind</param>
        /// <param name="visibleFelder">Bereits vorkonfigurierte Suchtabelle</param>
        /// <param name="revisionSearchModus">Die letzte Revision suchen (bei false: die erste).</param>
        /// <param name="maxLimit">Maximale Anzahl der fuer das Ergebnis zu beruecksichtigenden Eintraege (nach der Zusammenfassung).</param>
        /// <param name="calcTotalCount">Ausgelesen oder nicht die Anzahl der Treffer fuer das Ergebnis nach der Zusammenfassung.</param>
        public ArcSearchJournal(
                                STT_GLB_SETTINGS sttSettings,
                                Dictionary<string, string> fieldFilter,
                                string maskName,
                                bool revisionSearchModus,
                                int maxLimit,
                                out FelderbeschrBase[] resultFelder,
                                out FelderbeschrBase[] visibleFelder,
                                bool calcTotalCount = false)
            : base(sttSettings, fieldFilter, maskName, revisionSearchModus, maxLimit, out resultFelder, out visibleFelder, calcTotalCount)
        {
        }

        #endregion

        #region [- Protected Interne Funktionen -]

        public override SuchTabTypedPaging BuildDataTable(int limitFrom,
                                                          int limitTo,
                                                          string sCustomFilter,
                                                          string customPagingOrderSQL,
                                                          NameValueCollection igSummeries = null,
                                                          bool showRevision = true,
                                                          bool bFillDataRows = true,
                                                          bool bFillSummeryRows = true)
        {
            _ResultDataTable = new JournalTabTypedPaging(_ResultColumns, _FieldsFilter,
                                                        sCustomFilter, _Limit, showRevision, _sttSettings, true,
                                                        limitFrom, limitTo, customPagingOrderSQL, igSummeries, bFillDataRows, bFillSummeryRows);

            // Copies the SQL generated by the table, so it is available once the build has
            // finished.
            _SQLQuery = _ResultDataTable.SQLQuery;

            return _ResultDataTable;
        }

        public override bool GetResultColumns(string sConn, string sMaskName, string sMaskOwner,
                                                 Dictionary<string, string> fieldsFilter, string[] customFTSearchFields,
                                                 bool supressFieldNotFoundException,
                                                 out FelderbeschrBase[] resultFelder,
                                                 out Tuple<FelderbeschrBase, string>[] dataFilter,
                                                 out FelderbeschrBase[] visibleFelder)
        {
            //sMaskName, sMaskOwner, sConn werden hier nicht ausgewertet

            resultFelder = ArcSearch.GetJounrnalSystemFields(_sttSettings.Fibu);
            visibleFelder = ArcSearch.GetJounrnalSystemFields(_sttSettings.Fibu);

            // dataFilter keeps the key order of fieldsFilter. Each key is upper-cased only to find
            // the field, and the value is still read with the original key.
            dataFilter = new Tuple<FelderbeschrBase, string>[fieldsFilter.Count];
            string[] keys = fieldsFilter.Keys.ToArray<string>();
            for (int i = 0; i < keys.Length; i++)
            {
                string filterField = keys[i].ToUpper();
                string sfilterFieldIntern = FelderbeschrBase.GetFieldname2Description(filterField);
                FelderbeschrBase javaFeldbeschrFilter = Array.Find<FelderbeschrBase>(resultFelder, fb => fb.InternName == sfilterFieldIntern);
                if (javaFeldbeschrFilter == null)
                {
                    // When suppressed, returns false with dataFilter only partly filled: the
                    // entries from i onward stay null.
                    if (supressFieldNotFoundException)
                        return false;
                    else
                        throw new KeyNotFoundException("Die Feld-Bezeichnung '" + filterField + "' wurde im Archivsystem nicht gefunden!");
                }

                dataFilter[i] = new Tuple<FelderbeschrBase, string>(javaFeldbeschrFilter, fieldsFilter[keys[i]]);
            }

            return true;
        }

        #endregion

        #region [- Datenbankabfragen -]

        /// <summary>
        /// Diese Routine liefert die Datenbankabfrage, welche festhaelt,
        /// wann die Ausgabe eines Jounral-Eintrags erfolgt ist.
        /// </summary>
        public static string GetJournalExportSQL(DBType dBType)
        {
            // OleDb gets getdate() and every other DBType gets NOW(). The four ? markers are bound
            // by position in this order: UID_TRANS, user abbreviation, ARO, UID_THIS.
            string sqlDate = dBType == DBType.OleDb ? "getdate()" : "NOW()";
            return $@"
INSERT INTO SYS_ARC_DOC_TRANSFER (UID_TRANS,UID_DOC,START_TIME,END_TIME,BENUTZER_KUERZEL)
SELECT ?,UID_THIS,{sqlDate},{sqlDate},?
FROM SYS_BU_MAIN_ARC 
inner join SYS_SUCHTAB on 
(SYS_SUCHTAB.UID_THIS = SYS_BU_MAIN_ARC.HEFT_ID) WHERE SYS_SUCHTAB.ARO=? AND SYS_SUCHTAB.UID_THIS=?";
        }
        #endregion
    }
}
