/*
 * Resolves archive search field descriptions from the mask tables over ODBC, and turns web request
 * parameters into a paged result table. ExecuteSearch reads the paging values, mask name, filter
 * JSON and column JSON. It calls GetResultColumns to resolve the filter keys and the result and
 * visible fields, constructs an ArcSearch from those arrays, builds a filter and a sort clause,
 * and then calls BuildDataTable. Instance lookups by name search _FieldsDescription, so Initialize
 * runs first in every constructor. The static helpers merge the fixed system fields into database
 * field lists, keyed by InternName.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Archiv;
using UAManagement.Helpers;

using StringKeyValuePaarInfo = Dralalio.L1.CL1_UID_Updater.StringKeyValuePaarInfo;

namespace common_cs
{
	/// <summary>
	/// Holds the resolved columns and filters for one search; BuildDataTable runs the query through
	/// SuchTabTypedPaging and keeps the table and its SQL.
	/// </summary>
	public class ArcSearch
	{
		/// <summary>
		/// Pool that column names and filter names are looked up in, matched by _externName.
		/// </summary>
		private FelderbeschrBase[] _FieldsDescription;
		private FelderbeschrBase[] _ResultColumns;
		/// <summary>
		/// Pairs of field description and filter value, handed to SuchTabTypedPaging unchanged.
		/// </summary>
		private Tuple<FelderbeschrBase, string>[] _FieldsFilter;
		private bool _RevisionSearchModus;
		private STT_GLB_SETTINGS _sttSettings;
		/// <summary>
		/// Set only by ExecuteSearch, after construction.
		/// </summary>
		private bool _AllNotEmptyColumnsMode;
		private SuchTabTypedPaging _ResultDataTable;
		/// <summary>
		/// Copy of the SQL text taken from the table that BuildDataTable last built.
		/// </summary>
		private string _SQLQuery;

		public FelderbeschrBase[] ResultColumns
		{
			get { return _ResultColumns; }
			set { _ResultColumns = value; }
		}
		
		/// <summary>
		/// Write-only; resolves each name against _FieldsDescription, and an empty list selects
		/// every described field.
		/// </summary>
		public List<string> ResultColumnNames { set { BuildResultColumns(value); }  }
		
		public bool AllNotEmptyColumnsMode { get { return _AllNotEmptyColumnsMode; } }

		public SuchTabTypedPaging ResultDataTable { get { return _ResultDataTable; } }
		
		public int Limit { get { return _Limit; } set { _Limit = value; } }
		/// <summary>
		/// Default row limit of 10000, passed to SuchTabTypedPaging on each build.
		/// </summary>
		private int _Limit = 10000;


		/// <summary>
		/// Uses the whole description as result columns; no filter is set, so _FieldsFilter stays
		/// null.
		/// </summary>
		public ArcSearch(STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus)
		{
			Initialize(sttSettings, fieldsDescription, revisionSearchModus);
			this.ResultColumns = fieldsDescription;
		}
		
		/// <summary>
		/// Initialize must come before the ResultColumnNames setter, since that setter searches
		/// _FieldsDescription. An unknown filter name makes BuildSQLFieldsFilter throw
		/// ArgumentException from this constructor.
		/// </summary>
		public ArcSearch(STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus, List<string> resultColumns, Dictionary<string, string> fieldsFilter)
		{
			Initialize(sttSettings, fieldsDescription, revisionSearchModus);
			this.ResultColumnNames = resultColumns;
			BuildSQLFieldsFilter(fieldsFilter);
		}

		/// <summary>
		/// Takes already resolved arrays as they are, with no lookup or check.
		/// </summary>
		public ArcSearch(STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus, FelderbeschrBase[] resultColumns, Tuple<FelderbeschrBase, string>[] fieldsFilter)
		{
			Initialize(sttSettings, fieldsDescription, revisionSearchModus);
			this._ResultColumns = resultColumns;
			this._FieldsFilter = fieldsFilter;
		}
		
		private void Initialize(STT_GLB_SETTINGS sttSettings, FelderbeschrBase[] fieldsDescription, bool revisionSearchModus)
		{
			this._sttSettings = sttSettings;
			this._RevisionSearchModus = revisionSearchModus;
			this._FieldsDescription = fieldsDescription;
		}

		/// <summary>
		/// Builds a new table on each call, replacing the previous one. ExecuteSearch passes
		/// pageIndex and pageIndex+pageSize, e.g. 20 and 30 for index 20 and size 10.
		/// </summary>
		public SuchTabTypedPaging BuildDataTable(int limitFrom, int limitTo, string sCustomFilter, string customPagingOrderSQL, NameValueCollection igSummeries = null, bool showRevision = true, bool bFillDataRows = true, bool bFillSummeryRows = true)
		{
			_ResultDataTable = new SuchTabTypedPaging(_ResultColumns, _FieldsFilter, sCustomFilter, _Limit, showRevision, _sttSettings, true, limitFrom, limitTo, customPagingOrderSQL, igSummeries, bFillDataRows, bFillSummeryRows);
			_SQLQuery = _ResultDataTable.SQLQuery;
			return ResultDataTable;
		}
		
		private void BuildResultColumns(List<string> colNames)
		{
			// An empty list falls back to every described field.
			if (colNames.Count > 0)
			{
				List<FelderbeschrBase> newResultColumns = new List<FelderbeschrBase>();

				foreach (string col in colNames)
				{
					FelderbeschrBase resultCol = Array.Find(_FieldsDescription, f => f._externName == col);
					// A single unknown name returns at once and leaves _ResultColumns as it was,
					// so for ["A","X"] with X unknown the partly built list is dropped.
					if (resultCol == null)
						return;
					newResultColumns.Add(resultCol);
				}
				_ResultColumns = newResultColumns.ToArray();
			}
			else
				_ResultColumns = _FieldsDescription;
		}
		
		public void BuildSQLFieldsFilter(Dictionary<string, string> fieldsFilter)
		{
			int i = 0;
			// Copies the dictionary into a pair array in enumeration order, so the overload below
			// gets the same pairs.
			Tuple<string, string>[] fieldsFilter2 = new Tuple<string,string>[fieldsFilter.Count];
			foreach (var kvp in fieldsFilter)
			{
				fieldsFilter2[i++] = new Tuple<string, string>(kvp.Key, kvp.Value);
			}
			BuildSQLFieldsFilter(fieldsFilter2);
		}

		public void BuildSQLFieldsFilter(Tuple<string, string>[] fieldsFilter)
		{
			List<Tuple<FelderbeschrBase, string>> fieldsFilter2 = new List<Tuple<FelderbeschrBase, string>>();
			foreach (var kvp in fieldsFilter)
			{
				FelderbeschrBase resultCol;
				// VOLLTEXT in any letter case gets a synthetic description that is not in
				// _FieldsDescription; other names must match _externName exactly.
				if (kvp.Item1.ToUpper() == "VOLLTEXT")
				{
					resultCol = new FelderbeschrBase();
					resultCol._externName = "Volltext";
					resultCol._internName = "VOLLTEXT";
					resultCol._art = 8;// eine undefinierte Typ-Nummer
				}
				else		
					resultCol = Array.Find(_FieldsDescription, f => f._externName == kvp.Item1);
				// _FieldsFilter is assigned only after every pair resolves, so an exception leaves
				// the earlier filter in place.
				if (resultCol == null)
					throw new ArgumentException("Unbekanntes Filterfeld: " + kvp.Item1);
				fieldsFilter2.Add(new Tuple<FelderbeschrBase, string>(resultCol, kvp.Item2));
			}
			_FieldsFilter = fieldsFilter2.ToArray();
		}

		/// <summary>
		/// Returns false when any filter key cannot be resolved or any exception occurs. The out
		/// values start as null, but on a later failure some of them may already be filled.
		/// </summary>
		public static bool GetResultColumns(string sConn, string sMaskName, string sMaskOwner, Dictionary<string, string> fieldsFilter, string[] customFTSearchFields, out FelderbeschrBase[] resultFelder, out Tuple<FelderbeschrBase, string>[] dataFilter, out FelderbeschrBase[] visibleFelder)
		{
			resultFelder = null;
			dataFilter = null;
			visibleFelder = null;
			try {
				FelderbeschrBase[] visibleCustomFelder;
				using (OdbcConnection conn = new OdbcConnection(sConn))
				{
					conn.Open();
					visibleCustomFelder = GetCustomSearchMaskFields(conn, sMaskName, sMaskOwner);
					// An explicit column list takes the named-field path; otherwise the result
					// mask of the user decides the columns.
					if (customFTSearchFields != null && customFTSearchFields.Length > 0)
					{
						GetAllFTSearchFields(customFTSearchFields, out visibleFelder, out resultFelder, conn);
					}
					else
					{
						GetAllCustomMaskFields(sMaskName, sMaskOwner, out visibleFelder, out resultFelder, conn);
					}

				}
				FelderbeschrBase[] systemFelder = ArcSearch.GetSystemFields();
				// dataFilter slots follow the order of the dictionary keys, one per key.
				dataFilter = new Tuple<FelderbeschrBase, string>[fieldsFilter.Count];
				string[] keys = fieldsFilter.Keys.ToArray();
				for (int i = 0; i < keys.Length; i++)
				{
					FelderbeschrBase currentFilterField = null;
					// Keys are compared in upper case; VOLLTEXT and ARO get synthetic descriptions
					// that keep the key as it was sent as their external name.
					string key = keys[i].ToUpper();
					if (key == "VOLLTEXT") {
						currentFilterField = new FelderbeschrBase();
						currentFilterField._externName = keys[i];
						currentFilterField._internName = keys[i].ToUpper();
						currentFilterField._art = 8; //Volltext-Typ
					}
					if (currentFilterField == null && key == "ARO") {
						currentFilterField = new FelderbeschrBase();
						currentFilterField._externName = keys[i];
						currentFilterField._internName = keys[i].ToUpper();
						currentFilterField._art = 4; //Text
					}
					// After the mapping, the lookup order is search-mask fields, then system
					// fields, then result fields, and the first match wins.
					string sfilterFieldIntern = FelderbeschrBase.GetFieldname2Description(key);
					if (currentFilterField == null)
						currentFilterField = Array.Find(visibleCustomFelder, f => f.InternName == sfilterFieldIntern);
					if (currentFilterField == null)
						currentFilterField = Array.Find(systemFelder, f => f.InternName == sfilterFieldIntern);
					if (currentFilterField == null)
						currentFilterField = Array.Find(resultFelder, f => f.InternName == sfilterFieldIntern);
					// One unresolved key fails the whole call, and the partly filled dataFilter is
					// still visible through the out parameter.
					if (currentFilterField == null)
						return false;

					dataFilter[i] = new Tuple<FelderbeschrBase, string>(currentFilterField, fieldsFilter[keys[i]]);
				}
			} catch {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the search-mask rows for the mask and user in POS order. Names that match a system
		/// field by external name reuse that description, and rows whose FELDNAME has no FELDER
		/// entry (null ART) are skipped.
		/// </summary>
		private static FelderbeschrBase[] GetCustomSearchMaskFields(OdbcConnection conn, string sMaskName, string sUserName)
		{
			List<FelderbeschrBase> resultFields = new List<FelderbeschrBase>(GetSystemFields());
			List<FelderbeschrBase> maskfields = new List<FelderbeschrBase>();
			string sql = "select distinct SYS_SUCHMASKE.FELDNAME as NAME, FELDER.ART, POS FROM " +
				" SYS_SUCHMASKE left join FELDER on SYS_SUCHMASKE.FELDNAME=FELDER.NAME where MASKNAME=? and KUERZEL=? order by POS";

			OdbcCommand cmd = new OdbcCommand(sql, conn);
			// ODBC parameters are positional, so mask name then user must match the order of the ?
			// marks; null becomes an empty string.
			cmd.Parameters.AddWithValue("", sMaskName ?? "");
			cmd.Parameters.AddWithValue("", sUserName ?? "");
			using (OdbcDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					string sFName = reader["NAME"].ToString();
					FelderbeschrBase info = resultFields.Find(f => f._externName == sFName);
					if (info == null)
					{
						var vArt = reader["ART"];
						if (vArt == null || vArt == DBNull.Value)
							continue;

						// Unboxing requires the driver to return ART as Int32; any other type
						// throws, which GetResultColumns turns into false.
						int iArt = (int)vArt;
						info = new FelderbeschrBase(sFName, CDbFunctions.NormElementNameVorSql(sFName), iArt);
					}
					maskfields.Add(info);
				}
			}
			return maskfields.ToArray();
		}

		/// <summary>
		/// Five hidden system fields come first, followed by the nine visible ones, fourteen in
		/// all.
		/// </summary>
		public static FelderbeschrBase[] GetSystemFields()
		{
			List<FelderbeschrBase> felderbbasen = new List<FelderbeschrBase>()
			{
				new FelderbeschrBase("UID_THIS", 4),
				new FelderbeschrBase("UID_BASE", 4),
				new FelderbeschrBase("UID_HEFT", 4),
				new FelderbeschrBase("CHILD_COUNT", 5),
				new FelderbeschrBase("ARO", 4)
			};
			felderbbasen.AddRange(GetVisibleSystemFields());
			return felderbbasen.ToArray();
		}

		public static FelderbeschrBase[] GetVisibleSystemFields()
		{
			return new FelderbeschrBase[]
			{
				new FelderbeschrBase("Archivar", "FULLNAME", 4),
				new FelderbeschrBase("A_Datum", "A_DATUM", 1),
				new FelderbeschrBase("A_Name", "A_NAME", 3),
				new FelderbeschrBase("A_Zeit", "A_ZEIT", 3),
				new FelderbeschrBase("Sys.-Status", "SYS_STATUS", 6),
				new FelderbeschrBase("Sperre", "LOCK_MODE", 6),
				new FelderbeschrBase("Archivordner", "AROEXT", 4),
				new FelderbeschrBase("Verlinkungen", "DOC_LINK", 6),
				new FelderbeschrBase("Original", "HAS_ORIGIN", 6)
			};
		}

		private static void GetAllCustomMaskFields(string sMaskName, string sMaskOwner, out FelderbeschrBase[] visibleFelder, out FelderbeschrBase[] resultFelder, OdbcConnection conn)
		{
			FelderbeschrBase[] systemFelder = GetSystemFields();
			visibleFelder = GetCustomResultMaskFields(conn, sMaskName, sMaskOwner);
			List<FelderbeschrBase> resultFelderList;
			// When the user has no result mask, every field in FELDER is used instead.
			if (visibleFelder == null || visibleFelder.Length == 0)
				resultFelderList = new List<FelderbeschrBase>(ArcSearch.GetAllFields(conn));
			else
				resultFelderList = new List<FelderbeschrBase>(visibleFelder);

			// Reversing, then inserting each missing field at index 0, keeps the system fields at
			// the front in their first order. For system [A,B,C] and list [X], C, then B, then A
			// are inserted, giving A,B,C,X.
			Array.Reverse(systemFelder);
			foreach (FelderbeschrBase fb in systemFelder)
			{
				if (!resultFelderList.Exists(f => f.InternName == fb.InternName))
					resultFelderList.Insert(0, fb);
			}
			resultFelder = resultFelderList.ToArray();
		}

		/// <summary>
		/// Same merge as GetAllCustomMaskFields, but the visible fields come from the explicit name
		/// list.
		/// </summary>
		private static void GetAllFTSearchFields(string[] fields, out FelderbeschrBase[] visibleFelder, out FelderbeschrBase[] resultFelder, OdbcConnection conn)
		{
			FelderbeschrBase[] systemFelder = GetSystemFields();
			visibleFelder = GetAllFields(conn, fields);
			List<FelderbeschrBase> resultFelderList;
			if (visibleFelder == null || visibleFelder.Length == 0)
				resultFelderList = new List<FelderbeschrBase>(ArcSearch.GetAllFields(conn));
			else
				resultFelderList = new List<FelderbeschrBase>(visibleFelder);

			Array.Reverse(systemFelder);
			foreach (FelderbeschrBase fb in systemFelder)
			{
				if (!resultFelderList.Exists(f => f.InternName == fb.InternName))
					resultFelderList.Insert(0, fb);
			}
			resultFelder = resultFelderList.ToArray();
		}

		private static FelderbeschrBase[] GetCustomResultMaskFields(OdbcConnection conn, string sMaskName, string sUserName)
		{
			FelderbeschrBase[] systemFelder = GetSystemFields();
			List<FelderbeschrBase> maskfields = new List<FelderbeschrBase>();
			// Rows with KUERZEL '**' are returned together with the user's own rows.
			string sql = "select distinct SYS_ANZEIGEMASKE.FELDNAME as NAME, FELDER.ART, POS FROM " +
				" SYS_ANZEIGEMASKE left join FELDER on SYS_ANZEIGEMASKE.FELDNAME=FELDER.NAME where MASKNAME=? and (KUERZEL=? or KUERZEL='**') order by POS";

			OdbcCommand cmd = new OdbcCommand(sql, conn);
			cmd.Parameters.AddWithValue("", sMaskName ?? "");
			cmd.Parameters.AddWithValue("", sUserName ?? "");
			using (OdbcDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					string sFName = reader["NAME"].ToString();
					// Matches against the system fields only, by external name, unlike the
					// search-mask query, which looks up its own list that starts as the system
					// fields.
					FelderbeschrBase info = Array.Find(systemFelder, f => f._externName == sFName);
					if (info == null)
					{
						var vArt = reader["ART"];
						if (vArt == null || vArt == DBNull.Value)
							continue;

						int iArt = (int)vArt;
						info = new FelderbeschrBase(sFName, CDbFunctions.NormElementNameVorSql(sFName), iArt);
					}
					maskfields.Add(info);
				}
			}
			return maskfields.ToArray();
		}

		public static FelderbeschrBase[] GetAllFields(OdbcConnection conn)
		{
			FelderbeschrBase[] systemFelder = ArcSearch.GetSystemFields();
			List<FelderbeschrBase> resultFields = new List<FelderbeschrBase>(systemFelder);
			// VOLLTEXT is excluded. The list starts with the system fields, and rows whose
			// InternName is already present are skipped, so no system field appears twice.
			string sql = "select distinct FELDER.NAME, FELDER.ART FROM FELDER where NAME<>'VOLLTEXT'";

			OdbcCommand cmd = new OdbcCommand(sql, conn);
			using (OdbcDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					string sFName = reader["NAME"].ToString();
					FelderbeschrBase newField = Array.Find(systemFelder, f => f._externName == sFName);
					if (newField == null)
					{
						// Unlike the mask queries, a null ART is not skipped here; the cast would
						// throw.
						int iArt = (int)reader["ART"];
						newField = new FelderbeschrBase(sFName, CDbFunctions.NormElementNameVorSql(sFName), iArt);
					}
					if(!resultFields.Exists(f => f.InternName == newField.InternName))
						resultFields.Add(newField);
				}
			}
			return resultFields.ToArray();
		}
		
		public static FelderbeschrBase[] GetAllFields(OdbcConnection conn, string[] fieldNames)
		{
			FelderbeschrBase[] systemFelder = ArcSearch.GetSystemFields();
			List<FelderbeschrBase> resultFields = new List<FelderbeschrBase>(systemFelder);
			string fieldNamesSql = "";
			// One ? per name, e.g. three names give "? , ? , ?". GetResultColumns calls this only
			// with a non-empty array.
			for (int i = 0; i < fieldNames.Length; i++)
				fieldNamesSql += (i > 0 ? " , " : "") + "?";
			string sql = string.Format("select distinct FELDER.NAME, FELDER.ART FROM FELDER where NAME<>'VOLLTEXT' and NAME in ({0})", fieldNamesSql);

			OdbcCommand cmd = new OdbcCommand(sql, conn);
			foreach (string fieldName in fieldNames)
				cmd.Parameters.AddWithValue("", fieldName ?? "");
			using (OdbcDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					string sFName = reader["NAME"].ToString();
					FelderbeschrBase newField = Array.Find(systemFelder, f => f._externName == sFName);
					if (newField == null)
					{
						int iArt = (int)reader["ART"];
						newField = new FelderbeschrBase(sFName, CDbFunctions.NormElementNameVorSql(sFName), iArt);
					}
					if (!resultFields.Exists(f => f.InternName == newField.InternName))
						resultFields.Add(newField);
				}
			}
			return resultFields.ToArray();
		}

		public static ArcSearch ExecuteSearch(NameValueCollection queryCollection, STT_GLB_SETTINGS sttSettings)
		{
			// A missing or unparsable value leaves 0.
			int pageIndex, pageSize;
			pageIndex = pageSize = 0;
			string valStr = queryCollection.Get("pageIndex");
			if (!string.IsNullOrEmpty(valStr))
				int.TryParse(valStr, out pageIndex);
			valStr = queryCollection.Get("pageSize");
			if (!string.IsNullOrEmpty(valStr))
				int.TryParse(valStr, out pageSize);
			System.Console.WriteLine("Von: " + pageIndex.ToString() + " Bis: " + (pageIndex + pageSize).ToString());

			string ua_searchMask = UriHelper.decodeQueryParamValue(queryCollection.Get("col_prof"));
			string colFilterStr = UriHelper.decodeQueryParamValue(queryCollection.Get("ua_filter"));
			string colNamesJsonStr = UriHelper.decodeQueryParamValue(queryCollection.Get("vt_cols"));
			Dictionary<string, string> colFilter = new Dictionary<string, string>();
			if (!string.IsNullOrEmpty(colFilterStr))
			{
				// PHP json generator scheint _dicKey und _dicValue nicht zugreifen zu können, ändern nach DicKey, DicValue
				StringKeyValuePaarInfo[] kvPaare = Newtonsoft.Json.JsonConvert.DeserializeObject<StringKeyValuePaarInfo[]>(colFilterStr.Replace("_dicKey", "DicKey").Replace("_dicValue", "DicValue"));
				foreach (StringKeyValuePaarInfo kvp in kvPaare)
				{
					// Dictionary.Add throws on a repeated key; this code is outside any try, so
					// the exception reaches the caller.
					colFilter.Add(kvp.DicKey, kvp.DicValue);
				}
			}

			// Without vt_cols the list stays empty, which sends GetResultColumns to the mask-based
			// path.
			var resultColNames = new List<string>();
			if (!string.IsNullOrEmpty(colNamesJsonStr))
			{
				resultColNames = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(colNamesJsonStr);
			}

			FelderbeschrBase[] resultFelder, visibleFelder;
			Tuple<FelderbeschrBase, string>[] dataFilter;
			// A false result becomes an InvalidOperationException for the caller.
			if (!GetResultColumns(sttSettings.ConnStrUD, ua_searchMask, sttSettings.StrKuerzel, colFilter, resultColNames.ToArray(), out resultFelder, out dataFilter, out visibleFelder))
				throw new InvalidOperationException("Suchfelder konnten nicht ermittelt werden.");
			// Changes the settings object passed in, so the caller sees this flag afterwards.
			sttSettings.ShowFibuDeleted = true;
			// The resolved result fields serve as both the lookup pool and the result columns,
			// with revision mode on.
			ArcSearch _arcSearcher = new ArcSearch(sttSettings, resultFelder, true, resultFelder, dataFilter);
			// True for the "Volltextsuche" mask, or when no visible fields were found.
			_arcSearcher._AllNotEmptyColumnsMode = ua_searchMask == "Volltextsuche" || visibleFelder.Length == 0;

			string sCustomFilter = "";
			// Any key containing "filter" triggers this branch; "ua_filter" qualifies too, so it
			// runs whenever that parameter is sent.
			if (queryCollection.AllKeys.Where(x => x.Contains("filter")).Count() > 0)
			{
				var numColumns = new List<FelderbeschrBase>();
				var allColumns = new List<FelderbeschrBase>();
				if (resultFelder != null && resultFelder.Length > 0)
				{
					// Fields with _art 5 or 6 go to the numeric list, and fields with 7, 14 or 1
					// go to the string list; both the external and internal names are offered.
					numColumns.AddRange(Array.FindAll(resultFelder, v => v._art == 5 || v._art == 6));
					allColumns.AddRange(Array.FindAll(resultFelder, v => v._art == 7 || v._art == 14 || v._art == 1));
				}
				if (visibleFelder != null && visibleFelder.Length > 0)
				{
					numColumns.AddRange(Array.FindAll(visibleFelder, v => v._art == 5 || v._art == 6));
					allColumns.AddRange(Array.FindAll(visibleFelder, v => v._art == 7 || v._art == 14 || v._art == 1));
				}
				var fieldNamesForNumericFilter = new List<string>(numColumns.Select(s => s._externName));
				fieldNamesForNumericFilter.AddRange(numColumns.Select(s => s.InternName));

				var fieldNamesForStringFilter = new List<string>(allColumns.Select(s => s._externName));
				fieldNamesForStringFilter.AddRange(allColumns.Select(s => s.InternName));
				sCustomFilter = IgGridResponseHelper.ApplyFilterExpr(queryCollection, fieldNamesForNumericFilter.ToArray(), fieldNamesForStringFilter.ToArray());
				// Replaces AROEXT with ARO everywhere in the filter text, not just in column
				// names.
				sCustomFilter = sCustomFilter.Replace("AROEXT", "ARO");
			}
			// BuildSortingSQL returns the clause body, and the keyword is added only when it is
			// non-empty.
			string customOrderSQL = IgGridResponseHelper.BuildSortingSQL(queryCollection);
			if (!string.IsNullOrEmpty(customOrderSQL))
				customOrderSQL = " order by " + customOrderSQL;
			// Only the exact string "true" turns on revision rows.
			bool searchRevision = queryCollection["searchRevision"] == "true";
			// The whole query collection is passed on as igSummeries.
			_arcSearcher.BuildDataTable(pageIndex, pageIndex + pageSize, sCustomFilter, customOrderSQL, queryCollection, searchRevision);
						
			return _arcSearcher;
		}

		
	}
}
