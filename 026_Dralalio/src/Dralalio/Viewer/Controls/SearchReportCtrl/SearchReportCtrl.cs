/*
 * Hosts a grid of search hits and a second grid of version rows, and builds the SQL pieces a
 * search runs on. Before a search, GetFieldInfo resolves the target folders: directly, from
 * external "archive:shelf:folder" descriptions, or from the requested field names via
 * GetFoldersByFields. It also builds the folder WHERE clause strSqlWhereAros and loads field
 * descriptions into FelderBeschr. MappingFieldDiscription then pairs each requested field name
 * with its description, and BuildSearchFilter appends one condition per non-empty value to
 * strSqlWhereAros, so these must run in that order. Database access goes through one shared ODBC
 * connection that is opened on demand, while selection helpers and context-menu wiring tie the two
 * grids to user actions.
 */
using System;
using System.Data;
using System.Linq;

using System.Data.Odbc;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using System.IO.Compression;
using System.Text.RegularExpressions;
using Dralalio.Common;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Helpers;
using UAManagement.Helpers.Exceptions;
using UAManagement.UserConfig;
using static common_cs.CHelpers;
using System.Collections.Generic;
using Dralalio.Context;
using common_cs;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    public partial class SearchReport : UVComponent
    {
        /// <summary>
        /// Registers the control under the Search license model. InitializeComponent must run
        /// first, because the font and the KeyDown handler below act on controls created by the
        /// designer code.
        /// </summary>
        public SearchReport()
            : base(new List<LicenseModel>() { LicenseModel.Search })
        {
            InitializeComponent();

            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            createProjectDocsSearchDataTable();

            this.TrefferListe.KeyDown += TrefferListe_KeyDown;

        }
        /// <summary>
        /// Handles Ctrl+A in the hit list. The modifier test uses exact equality, so Ctrl+Shift+A
        /// or Ctrl+Alt+A does not select all rows.
        /// </summary>
        private void TrefferListe_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                System.Console.WriteLine("STRG+A gedrückt");
                SelectAllRows();
            }
        }
        private void SelectAllRows()
        {
            // Adds every row that passes the current grid filter and is not a group-by header to
            // the selection, so rows hidden by the filter stay unselected.
            TrefferListe.Selected.Rows.AddRange(TrefferListe.Rows.GetFilteredInNonGroupByRows().ToArray());
        }


        public void ClearSelected()
        {
            TrefferListe.Selected.Rows.Clear();
        }
        /// <summary>
        /// Adds the row at index i of the top-level hit rows to the current selection without
        /// clearing it; i must be a valid index into TrefferListe.Rows.
        /// </summary>
        public void AddSelectedRow(int i)
        {
            TrefferListe.Selected.Rows.Add(TrefferListe.Rows[i]);
        }

        /// <summary>
        /// Looks up a document by its UID_THIS cell, first in versionReport and only then in
        /// TrefferListe. The first match becomes the active row and the only selected row of its
        /// grid, and the loop stops there. If neither grid has a match, both grids lose their
        /// selection and their active row. strDocUID must not be null, because Equals is called on
        /// it for each compared row.
        /// </summary>
        public void ActivateSelectedUID(string strDocUID)
        {
            bool fConnected = false;
            for (int i = 0; i < versionReport.Rows.Count; i++)
            {
                if (versionReport.Rows[i].Cells != null)
                {
                    if (strDocUID.Equals(versionReport.Rows[i].Cells["UID_THIS"].Text))
                    {
                        System.Console.WriteLine("Identisch");

                        versionReport.Rows[i].Activated = true;
                        versionReport.Selected.Rows.Clear();
                        if (i >= 0)
                        {
                            this.versionReport.Selected.Rows.Add(this.versionReport.Rows[i]);
                        }

                        fConnected = true;
                        break;
                    }
                }
            }
            // A match in the version grid ends the method and leaves the hit list's selection
            // untouched.
            if (fConnected)
            {
                return;
            }
            if (TrefferListe.DisplayLayout != null)
            {

                for (int i = 0; i < TrefferListe.Rows.Count; i++)
                {
                    if (TrefferListe.Rows[i].Cells != null)
                    {
                        if (strDocUID.Equals(TrefferListe.Rows[i].Cells["UID_THIS"].Text))
                        {
                            System.Console.WriteLine("Identisch");

                            TrefferListe.Rows[i].Activated = true;
                            TrefferListe.Selected.Rows.Clear();
                            if (i >= 0)
                                AddSelectedRow(i);
                            fConnected = true;
                            break;
                        }
                    }
                }
            }
            if (!fConnected)
            {
                TrefferListe.Selected.Rows.Clear();
                versionReport.Selected.Rows.Clear();
                TrefferListe.ActiveRow = null;
                versionReport.ActiveRow = null;
            }


        }

        /// <summary>
        /// Virtual so that derived controls can attach another menu. By default both grids share
        /// contextMenuStrip1.
        /// </summary>
        protected virtual void BindContextMenue()
        {
            TrefferListe.ContextMenuStrip = contextMenuStrip1;
            versionReport.ContextMenuStrip = contextMenuStrip1;
        }
        /// <summary>
        /// Setup that reads Context: localizes the Infragistics controls, collapses the second
        /// panel of splitContainer1, and caches values used later by the search code.
        /// </summary>
        protected override void Start()
        {
            BindContextMenue();
            common_cs.CHelpers.SetInfragisticsCtrlGermanLanguage();

            splitContainer1.Panel2Collapsed = true;
            // The cached database type decides the full-text syntax in BuildSearchFilter, which
            // passes it on to PrepareForFulltextSearch.
            m_dbType = Context.SystemContext.Data.DBContext.DbType;
            arc = new Dralalio.Common.Archive(Context.SystemContext, Context.UserContext);

            // The add-file menu entry is made visible only when the system settings allow adding
            // files.
            if (Context.SystemContext.Data.AllowUVFileAdd)
            {
                this.dateiHinzufügenToolStripMenuItem.Visible = true;
            }
            // The origin-viewing permission is evaluated once here and kept for later use.
            _bCanViewOrigins = CSysOrigin.CanViewOrigins(Context.UserContext);
        }

        /// <summary>
        /// Gives each row a selector and puts a column chooser button in the selector header, so
        /// users can choose the visible columns.
        /// </summary>
        private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectors = DefaultableBoolean.True;
            e.Layout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
        }

        private bool m_bWasInProjectMode = false;
        /// <summary>
        /// Passed as the last-revision flag to SuchTabTypedExt in CreateSuchTabTyped and exposed
        /// through SearchLastRevisionDocs.
        /// </summary>
        protected bool m_bSearchLastRevisionDocs = true;

        private SEARCH_MODE _SearchMode = SEARCH_MODE.CLASSIC;

        /// <summary>
        /// Field descriptions for the current search. GetFieldInfo fills it with system fields
        /// first and then database fields, and FBFind searches it.
        /// </summary>
        protected List<FelderbeschrBase> FelderBeschr = new List<FelderbeschrBase>();



        private bool _EnableContextMenu = true;

        private string m_strColumnHash = "";
        /// <summary>
        /// Condition built by BuildSearchFilter: the folder clause followed by one AND term per
        /// filled-in field.
        /// </summary>
        private string m_strSqlSearchFilter = "";
        /// <summary>
        /// Folder clause built by GetFieldInfo, e.g. " (ARO = 'A' OR ARO = 'B')". BuildSearchFilter
        /// starts every filter from it.
        /// </summary>
        protected string strSqlWhereAros = "";

        private string m_lastVersionDocUID = "";

        /// <summary>
        /// Folder names the search is limited to. When this list is empty, GetFieldInfo derives the
        /// folders from the field names.
        /// </summary>
        private List<String> selectedFolderNames = new List<string>();

        /// <summary>
        /// Parallel to selectedFieldNames: entry i describes field i. Filled by
        /// MappingFieldDiscription.
        /// </summary>
        private List<FelderbeschrBase> selectedFieldNamesDescription = new List<FelderbeschrBase>();

        /// <summary>
        /// Requested field names and, below, their search values. BuildSearchFilter pairs them by
        /// index.
        /// </summary>
        private List<string> selectedFieldNames = new List<string>();

        private List<string> selectedFieldValues = new List<string>();

        private bool _VisualizeRevisionDataRow = true;

        #region MappingFieldDiscription für alte Recherche
        /// <summary>
        /// Returns the index of the first description whose extern or intern name equals fieldName,
        /// ignoring case through ToUpper on both sides, or -1 when none does.
        /// </summary>
        private static int FBFind(List<FelderbeschrBase> source, string fieldName)
        {
            return source.FindIndex(
                delegate (FelderbeschrBase b)
                {
                    return (b._externName.ToUpper() == fieldName.ToUpper()) || (b._internName.ToUpper() == fieldName.ToUpper());
                }
                );
        }

        /// <summary>
        /// Rebuilds selectedFieldNamesDescription so that it lines up index for index with
        /// selectedFieldNames. A name found in FelderBeschr takes that description, and the name
        /// VOLLTEXT in any case gets a newly built full-text description when it is not found. At
        /// the first unknown name the user is shown a message and false is returned, so the list is
        /// filled only up to that point.
        /// </summary>
        private bool MappingFieldDiscription()
        {
            selectedFieldNamesDescription.Clear();

            for (int i = 0; i < selectedFieldNames.Count; i++)
            {
                int bi = FBFind(FelderBeschr, selectedFieldNames[i]);
                bool bValidColumnName = false;
                if (bi >= 0)
                {
                    selectedFieldNamesDescription.Add(FelderBeschr[bi]);
                    bValidColumnName = true;
                }
                else if (selectedFieldNames[i].ToUpper() == "VOLLTEXT")
                {
                    FelderbeschrBase volltextColumn = new FelderbeschrBase();
                    volltextColumn._externName = selectedFieldNames[i];
                    volltextColumn._internName = selectedFieldNames[i].ToUpper();
                    volltextColumn._art = (int)enumMaskenElemente.VOLLTEXT;

                    selectedFieldNamesDescription.Add(volltextColumn);
                    bValidColumnName = true;
                }
                if (!bValidColumnName)
                {
                    MessageBox.Show("Die übergebenen Feld-Index-Namen wurden nicht in allen übergebenen Archiv-Ordnern gefunden!");
                    return false;
                }
            }
            return true;
        }

        #endregion
        #region FireAway

        private void FireAway()
        {
        }

        #endregion

        #region BuildSearchFilter

        /// <summary>
        /// Baut den Suchfilter für die Query
        /// </summary>
        /// <returns> 0 - einwandfrei
        /// -1 kein Suchbegriff angegeben
        /// -2 Suchbegriff zu kurz für Volltextindexsuche
        /// </returns>
        private int BuildSearchFilter()
        {
            // Returns 0 on success, -1 for a missing or unusable value and -2 for a full-text term
            // rejected as too short. It starts from the folder clause, so the result always limits
            // the search to the selected folders, even when no field values are given.
            m_strSqlSearchFilter = strSqlWhereAros;
            //Bearbeite jeden Filter
            if (selectedFieldNames.Count == 0) return 0;

            // Names and values are matched by index, so a count mismatch cannot be mapped and
            // yields -1.
            if (selectedFieldNames.Count != selectedFieldValues.Count) return -1;

            for (int i = 0; i < selectedFieldNames.Count; i++)
            {
                string strConcat = "";
                // Relies on MappingFieldDiscription having filled selectedFieldNamesDescription
                // for the same index i.
                enumMaskenElemente eType = (enumMaskenElemente)selectedFieldNamesDescription[i]._art;
                string strFilter = selectedFieldValues[i];

                // A blank value adds no condition, so that field does not narrow the search.
                if (!string.IsNullOrEmpty(strFilter))
                {
                    // Backslashes are doubled and apostrophes become the single-character LIKE
                    // wildcard _, because the value is placed inside a single-quoted SQL literal.
                    // Under LIKE, O'Neil becomes O_Neil and still matches O'Neil.
                    strFilter = strFilter.Replace(@"\", @"\\");
                    strFilter = strFilter.Replace("'", "_");

                    switch (eType)
                    {
                        #region Volltext_Feld
                        case enumMaskenElemente.VOLLTEXT:
                            {
                                if (strFilter == "") return -1;
                                // The full-text syntax depends on the database. MySQL uses MATCH
                                // ... AGAINST in boolean mode, Oracle needs CONTAINS(...)>0, and
                                // SQL Server 2000 uses CONTAINS as a predicate. The mSQL types and
                                // any unlisted type add no condition.
                                switch (m_dbType)
                                {
                                    case DBType.mSQL_47:
                                    case DBType.mSQL_50:
                                        break;
                                    case DBType.MYSQL:
                                        strFilter = PrepareForFulltextSearch(strFilter, DBType.MYSQL);
                                        // A null from PrepareForFulltextSearch means the term was
                                        // too short; the user has already been shown a message
                                        // there.
                                        if (strFilter == null) return -2;
                                        strConcat = string.Format(" AND MATCH ({0}) AGAINST ('{1}' IN BOOLEAN MODE)", selectedFieldNamesDescription[i]._internName, strFilter);
                                        break;
                                    case DBType.ORACLE:
                                        strFilter = PrepareForFulltextSearch(strFilter, DBType.ORACLE);
                                        if (strFilter == null) return -2;
                                        strConcat = string.Format(" AND CONTAINS ({0},'{1}')>0", selectedFieldNamesDescription[i]._internName, strFilter);
                                        break;
                                    case DBType.MSSQL_2000:
                                        strFilter = PrepareForFulltextSearch(strFilter, DBType.MSSQL_2000);
                                        if (strFilter == null) return -2;
                                        strConcat = string.Format(" AND CONTAINS ({0},'{1}')", selectedFieldNamesDescription[i]._internName, strFilter);
                                        break;
                                }
                            }
                            break;
                        #endregion
                        default:
                            {
                                // A literal % is escaped first and only then is * turned into %,
                                // so only the user's * characters become wildcards. For example,
                                // 10%*x becomes 10\%%x.
                                strFilter = strFilter.Replace(@"%", @"\%");
                                strFilter = strFilter.Replace('*', '%');
                                if (eType == enumMaskenElemente.DATUM || eType == enumMaskenElemente.EINWAHLBUCHUNGSDATUM)
                                {
                                    //Datumsfeld
                                    if (strFilter == "") return -1;
                                    // A date at the very start of the value sets a lower bound,
                                    // and a second date sets an upper bound. A first date that
                                    // follows other text sets only an upper bound. Dates are
                                    // written year-month-day, and a value with no date found
                                    // yields -1.
                                    MatchCollection matches = CHelpers.ParseDates(strFilter, false);
                                    if (matches.Count > 0)
                                    {
                                        string strDate = string.Format("{0}-{1}-{2}", matches[0].Groups["year"], matches[0].Groups["month"], matches[0].Groups["day"]);
                                        if (matches[0].Index == 0)
                                        {
                                            strConcat += string.Format(" AND {0}>='{1}'", selectedFieldNamesDescription[i]._internName, strDate);
                                            if (matches.Count > 1)
                                            {
                                                strDate = string.Format("{0}-{1}-{2}", matches[1].Groups["year"], matches[1].Groups["month"], matches[1].Groups["day"]);
                                                strConcat += string.Format(" AND {0}<='{1}'", selectedFieldNamesDescription[i]._internName, strDate);
                                            }
                                        }
                                        else
                                        {
                                            strConcat += string.Format(" AND {0}<='{1}'", selectedFieldNamesDescription[i]._internName, strDate);
                                        }
                                    }
                                    else
                                    {
                                        return -1;
                                    }
                                }
                                else
                                {
                                    // All other field types compare with LIKE against the prepared
                                    // pattern.
                                    strConcat = string.Format(" AND {0} LIKE '{1}'", selectedFieldNamesDescription[i]._internName, strFilter);
                                }
                            }
                            break;
                    }
                    // Each term begins with AND, so it appends directly to the folder clause.
                    m_strSqlSearchFilter += strConcat;
                }
            }
            return 0;
        }
        /// <summary>
        /// Turns user input into a full-text search string for the given database, or returns null
        /// after warning the user that the term is too short. A single date expands into both
        /// year-month-day and day-month-year forms. For SQL Server 2000 only, input without double
        /// quotes is split into quoted terms joined by boolean operators. Other input is returned
        /// unchanged.
        /// </summary>
        private string PrepareForFulltextSearch(string strValue, Dralalio.Context.DBType dbtype)
        {
            Regex regex = new Regex(@"\*");



            MatchCollection matches = regex.Matches(strValue);
            //Suche beginnt mit Platzhalter
            int iWildChards = 0;
            // Counts * characters in the first or last position. "ab*" counts one and is allowed
            // despite having fewer than four characters, while "abc" counts none and is rejected.
            for (int i = 0; i < matches.Count; i++)
            {
                if (matches[i].Index == 0 || matches[i].Index == strValue.Length - 1)
                {
                    iWildChards++;
                }
            }

            if (iWildChards == 0 && (strValue.Length < 4))
            {
                MessageBox.Show("In der Volltextsuche können nur Begriffe mit mehr als 3 Buchstaben gesucht werden!");
                return null;
            }

            matches = CHelpers.ParseDates(strValue, false);
            // With one date of year Y, month M and day D, the result is "Y-M-D" "D-M-Y". For SQL
            // Server 2000 the two forms are joined with OR instead of a space.
            if (matches.Count == 1)
            {
                string strFormat1 = string.Format("{0}-{1}-{2}", matches[0].Groups["year"], matches[0].Groups["month"], matches[0].Groups["day"]);
                string strFormat2 = string.Format("{2}-{1}-{0}", matches[0].Groups["year"], matches[0].Groups["month"], matches[0].Groups["day"]);
                if (dbtype != DBType.MSSQL_2000)
                {
                    strValue = string.Format("\"{0}\" \"{1}\"", strFormat1, strFormat2);
                }
                else
                {
                    strValue = string.Format("\"{0}\" OR \"{1}\"", strFormat1, strFormat2);
                }
                return strValue;

            }
            else
            {
                if (dbtype == DBType.MSSQL_2000)
                {
                    // The pattern matches any value that contains a double quote, so only
                    // quote-free input is rewritten and quoted input passes through as typed.
                    if (!Regex.Match(strValue, @"""*""").Success)
                    {
                        string strFull = "";
                        // +++ - bedeutung
                        matches = Regex.Matches(strValue, @"(?<term>[^\s]+?)(\s|$)");
                        for (int i = 0; i < matches.Count; i++)
                        {
                            if (matches[i].Groups["term"].Success)
                            {
                                string str = matches[i].Groups["term"].Value;

                                if (string.IsNullOrEmpty(strFull))
                                {
                                    if (str[0] == '+' || str[0] == '-')
                                    {
                                        str = string.Format(@"""{0}""", str.Substring(1));
                                    }
                                    else
                                    {
                                        str = string.Format(@"""{0}""", str);
                                    }
                                }
                                else
                                {
                                    if (str[0] == '+')
                                    {
                                        str = string.Format(@" AND ""{0}""", str.Substring(1));
                                    }
                                    else if (str[0] == '-')
                                    {
                                        str = string.Format(@" AND NOT ""{0}""", str.Substring(1));
                                    }
                                    else
                                    {
                                        str = string.Format(@" OR ""{0}""", str);
                                    }
                                }
                                strFull += str;
                            }
                        }
                        strValue = strFull;
                    }
                }
            }
            return strValue;

        }
        #endregion
        #region GetFieldInfo
        /// <summary>
        /// Finds folders that define the requested fields and stores their ARO keys in
        /// SelectedFolderNamesIntern. HAVING COUNT &gt;= n keeps folders with at least as many
        /// matching FELDER rows as requested names, so three names need three matching rows. With
        /// no remaining names there is no name condition and the bound is 0. Returns false when no
        /// folder qualifies, and closes the shared connection before returning.
        /// </summary>
        private bool GetFoldersByFields()
        {
            // Reuses the shared connection and reopens it when it is not open; otherwise it
            // creates the connection from the user-database connection string.
            if (conn != null)
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
            }
            else
            {
                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }

            List<string> fieldNamesWithoutSystemFields = new List<string>();
            foreach (string name in selectedFieldNames)
            {
                // These default fields are skipped, compared case-sensitively here, so that only
                // folder-specific names enter the per-folder count.
                if (name == "Volltext" || name == "A_Name" || name == "A_Datum" || name == "A_Zeit" || name == "Archivar")
                {
                    continue; //System defaultfelder wurden im aufrufendem Programm angegeben....
                }

                fieldNamesWithoutSystemFields.Add(name);
            }

            System.Text.StringBuilder strSql = new System.Text.StringBuilder(string.Format("SELECT FELDER.ARO, COUNT(FELDER.ARO) FROM {0}_ORDNER INNER JOIN FELDER ON ({0}_ORDNER.ARO=FELDER.ARO)", Context.UserContext.Data.StrKuerzel));
            if (fieldNamesWithoutSystemFields.Count > 0)
            {
                strSql.Append("WHERE NAME=?");
            }
            for (int i = 1; i < fieldNamesWithoutSystemFields.Count; i++)
            {
                strSql.Append(" OR NAME=?");
            }
            strSql.AppendFormat(" GROUP BY FELDER.ARO HAVING COUNT(FELDER.ARO)>={0}", fieldNamesWithoutSystemFields.Count);

            OdbcCommand cmd = new OdbcCommand(strSql.ToString(), conn);
            // ODBC placeholders are positional, so parameters must be added in the same order as
            // the ? marks; the @NAME label does not affect binding.
            foreach (string name in fieldNamesWithoutSystemFields)
            {
                cmd.Parameters.AddWithValue("@NAME", name);
            }
            OdbcDataReader dr = cmd.ExecuteReader();

            SelectedFolderNamesIntern = new List<string>();
            while (dr.Read())
            {
                SelectedFolderNamesIntern.Add(dr["ARO"].ToString());
            }
            dr.Close();

            conn.Close();

            if (SelectedFolderNamesIntern.Count == 0) return false;

            return true;
        }
        /// <summary>
        /// Returns true for Volltext, A_Name, A_Datum and A_Zeit, compared case-insensitively.
        /// GetFieldInfo uses it to skip these names in the FELDER results.
        /// </summary>
        private static bool IsSystemField(string name)
        {
            string strtmp = name.ToUpper();

            if (strtmp == "VOLLTEXT" || strtmp == "A_NAME" || strtmp == "A_DATUM"
                || strtmp == "A_ZEIT" || strtmp == "Archivordner")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Besorgt alle relevanten Informationen aus der Datenbank
        /// </summary>
        private bool GetFieldInfo()
        {
            // Resolves the folders, builds strSqlWhereAros and refills FelderBeschr, so it must
            // run before BuildSearchFilter. Returns false when the folders cannot be resolved or
            // selectedFolderNames is empty.
            if (FelderBeschr.Count != 0) FelderBeschr.Clear();

            bool bFolderNamesFromFieldsOnly = false;
            //wurden keine Ordnernamen angegeben, werden mittel der angegebenen Feldnamen die Ordner gesucht!
            if (selectedFolderNames.Count == 0)
            {
                // The flag keeps the later intern-name lookup from replacing folders that were
                // derived from the field names.
                if (!GetFoldersByFields()) return false;
                bFolderNamesFromFieldsOnly = true;
            }

            if (conn != null)
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
            }
            else
            {
                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }
            string strSql;
            // External names take the form archive:shelf:folder descriptions, each matched with
            // LIKE, and trailing parts may be left out. For example, "A1:R1" gives ARCHIVE.BESCHR
            // LIKE ? AND REGALE.BESCHR LIKE ?. Each name becomes one bracketed group, and the
            // groups are joined by OR.
            if (InternFolderNames == false)
            {
                //wird nur benutzt falls der öffnende Archivschlüssel aber nicht die übrigen Angaben (Regalbeschriftung, Archivkürzel) kennt
                strSql = string.Format("SELECT {0}_ORDNER.ARO FROM (ARCHIVE INNER JOIN REGALE ON (ARCHIVE.ANAME=REGALE.ANAME)) INNER JOIN {0}_ORDNER ON (ARCHIVE.ANAME= {0}_ORDNER.ANAME AND REGALE.RNAME={0}_ORDNER.RNAME AND (", Context.UserContext.Data.StrKuerzel);

                List<string> likeValues = new List<string>();
                string[] splitString = new string[] { };
                for (int i = 0; i < SelectedFolderNamesExtern.Count; i++)
                {
                    splitString = SelectedFolderNamesExtern[i].Split(new Char[] { ':' });
                    if (i != 0)
                    {
                        strSql += (" OR ");
                    }
                    strSql += ("(");
                    if (splitString.Length > 0)
                    {
                        strSql += "ARCHIVE.BESCHR LIKE ?";
                        likeValues.Add(splitString[0]);

                        if (splitString.Length > 1)
                        {
                            strSql += " AND REGALE.BESCHR LIKE ?";
                            likeValues.Add(splitString[1]);

                            if (splitString.Length > 2)
                            {
                                strSql += string.Format(" AND {0}_ORDNER.BESCHR LIKE ?", Context.UserContext.Data.StrKuerzel);
                                likeValues.Add(splitString[2]);
                            }
                        }
                    }
                    strSql += (")");
                }
                strSql += ("))");

                OdbcCommand cmd = new OdbcCommand(strSql, conn);
                foreach (string likeValue in likeValues)
                {
                    cmd.Parameters.AddWithValue("@BESCHR", likeValue);
                }
                OdbcDataReader dr = cmd.ExecuteReader();
                SelectedFolderNamesIntern = new List<string>();
                while (dr.Read())
                {
                    SelectedFolderNamesIntern.Add(dr["ARO"].ToString());
                }
                dr.Close();
            }
            else if (!bFolderNamesFromFieldsOnly)
            {

                // The first intern name is matched with LIKE and any further ones with =, with one
                // parameter per name in the same order. A result with no rows makes the method
                // return false.
                strSql = string.Format("SELECT ARO FROM {0}_ORDNER WHERE ARO LIKE ?", Context.UserContext.Data.StrKuerzel);
                for (int i = 1; i < SelectedFolderNamesIntern.Count; i++)
                {
                    strSql += " OR ARO = ?";
                }
                OdbcCommand cmd = new OdbcCommand(strSql, conn);
                foreach (string aro in SelectedFolderNamesIntern)
                {
                    cmd.Parameters.AddWithValue("@ARO", aro);
                }
                OdbcDataReader dr = cmd.ExecuteReader();

                if (!dr.HasRows)
                {
                    dr.Close();
                    return false;
                }
                SelectedFolderNamesIntern = new List<string>();
                while (dr.Read())
                {
                    SelectedFolderNamesIntern.Add(dr["ARO"].ToString());
                }
                dr.Close();
            }

            if (selectedFolderNames.Count == 0) return false;

            //Erstelle das where zum Filtern der gültigen Ordner
            strSqlWhereAros = (" (");
            // Builds the folder clause from selectedFolderNames with apostrophes doubled, e.g.
            // folders A and B give " (ARO = 'A' OR ARO = 'B')".
            for (int i = 0; i < selectedFolderNames.Count; i++)
            {
                strSqlWhereAros += "ARO = '";
                strSqlWhereAros += selectedFolderNames[i].Replace("'", "''");
                strSqlWhereAros += "'";
                if (i < selectedFolderNames.Count - 1)
                {
                    strSqlWhereAros += " OR ";
                }
            }
            strSqlWhereAros += (")");



            // Counts, for each field name and type, how many of the selected folders define it.
            // COUNTER is compared with the folder count below.
            strSql = (string.Format("SELECT DISTINCT NAME, ART, COUNT(NAME) as COUNTER from FELDER "));

            if (!string.IsNullOrWhiteSpace(strSqlWhereAros))
            {
                strSql += " WHERE " + strSqlWhereAros;
            }
            strSql += (string.Format(" GROUP BY FELDER.NAME, FELDER.ART"));

            // Hinzufügen der System-Felder
            var test = GetSystemFields(Context.UserContext.Data.UVStandardFieldSettings);
            // System fields are added first, ahead of the folder-specific fields.
            FelderBeschr.AddRange(test);

            bool[] fFieldNameMatch = null;
            // With a custom list of visible fields, only listed names are taken, and
            // fFieldNameMatch records which of them were found. Without such a list, a field is
            // taken only when its count equals the number of selected folders, so with 3 folders a
            // COUNTER of 2 excludes it.
            var filtered = _CustomVisibleFieldNames != null && _CustomVisibleFieldNames.Count > 0;
            if (filtered) fFieldNameMatch = new bool[_CustomVisibleFieldNames.Count];

            OdbcCommand mycmd = new OdbcCommand(strSql, conn);
            OdbcDataReader dr2 = mycmd.ExecuteReader();
            while (dr2.Read())
            {
                string extName = Convert.ToString(dr2[0]);
                if (!IsSystemField(extName))
                {
                    // Damit nicht alle Felder der selektierten Ordner zustandekommen.
                    // Es k--nnen Felder enthalten sein, die f--r diese Suche unbedeutend sind.
                    // 1. nur ausgew--hlte Felder verwenden (falls antwendbar)
                    // 2. alle anderen Felder m--ssen in allen selektierten Ordnern vorkommen!!!
                    var recent = true;
                    if (filtered)
                    {
                        int idx = _CustomVisibleFieldNames.FindIndex((string item) =>
                        {
                            return item == extName;
                        });
                        recent = (idx >= 0);
                        if (recent)
                        {
                            fFieldNameMatch[idx] = true;

                        }
                    }
                    if ((filtered && recent) || (filtered == false && Convert.ToInt32(dr2[2]) == selectedFolderNames.Count))
                    {
                        FelderbeschrBase fb = new FelderbeschrBase();

                        fb._externName = extName;
                        fb._art = Convert.ToInt32(dr2[1]);
                        fb._internName = FelderbeschrBase.GetFieldname2Description(fb._externName);

                        FelderBeschr.Add(fb);

                    }

                }
            }

            dr2.Close();

            // Felder, die nicht in FELDER stehen aber sehr wohl in FELDER_BESCHR
            strSql = (string.Format("SELECT DISTINCT NAME, ART from FELDER WHERE"));
            // Custom fields that were not found in the selected folders are looked up in FELDER
            // without a folder restriction, so they can still appear as columns.
            string strWhereAdd = "";
            List<string> whereNames = new List<string>();

            bool isfirstTerm = true;
            // Only unmatched, non-system names become NAME=? terms, and their parameters are added
            // in the same order.
            for (int i = 0; i < _CustomVisibleFieldNames.Count; i++)
            {
                if (fFieldNameMatch[i] == false && !IsSystemField(_CustomVisibleFieldNames[i]))
                {
                    if (isfirstTerm == false)
                    {
                        strWhereAdd += " OR ";
                    }
                    strWhereAdd += " NAME=?";
                    whereNames.Add(_CustomVisibleFieldNames[i]);
                    isfirstTerm = false;
                }
            }

            // When every custom field was already found, no second query runs.
            if (strWhereAdd != "")
            {
                strSql += (strWhereAdd);
                OdbcCommand cmd1 = new OdbcCommand(strSql, conn);
                foreach (string whereName in whereNames)
                {
                    cmd1.Parameters.AddWithValue("@NAME", whereName);
                }
                OdbcDataReader dr1 = cmd1.ExecuteReader();

                while (dr1.Read())
                {
                    string extName = Convert.ToString(dr1[0]);


                    FelderbeschrBase fb1 = new FelderbeschrBase();
                    fb1._externName = extName;
                    fb1._art = Convert.ToInt32(dr1[1]);
                    fb1._internName = FelderbeschrBase.GetFieldname2Description(fb1._externName);

                    FelderBeschr.Add(fb1);

                }
                dr1.Close();

                conn.Close();

            }
            return true;
        }
        #endregion

        public bool SearchLastRevisionDocs
        {
            get
            {
                return m_bSearchLastRevisionDocs;
            }
            set
            {
                m_bSearchLastRevisionDocs = value;
            }
        }
        private string _CustomMaskName;
        private string _CustomMaskOwner;
        private FelderbeschrBase[] _CustomFieldsVisibleResultInfo;
        private FelderbeschrBase[] _CustomFieldsSearchInfo;

        /// <summary>
        /// Optional list of fields to show. When it is non-empty, it replaces the every-folder rule
        /// in GetFieldInfo.
        /// </summary>
        private List<string> _CustomVisibleFieldNames = new List<string>();

        private bool b = true;
        private bool bEnableVersionReport = true;
        private bool bShowSystemFields = true;
        private bool bInternFolderNames = true;

        private bool m_bPojectDependence = false;
        private bool _SBAContext;
        private bool _bCanViewOrigins;
        UltraGrid m_PopupOwner = null;

        private bool _AllowDeleteDocument;

        public bool PojectDependence
        {
            get { return m_bPojectDependence; }
            set { m_bPojectDependence = value; }
        }

        /// <summary>
        /// The setter stores the flag and then applies it through SetSBAContext on each assignment,
        /// even when the value is unchanged.
        /// </summary>
        public bool SBAContext
        {
            get { return _SBAContext; }
            set
            {
                _SBAContext = value;
                SetSBAContext(value);
            }
        }
        public bool EnableContextMenu
        {
            get { return _EnableContextMenu; }
            set { _EnableContextMenu = value; }
        }



        private DBType m_dbType;
        private int[] rowIndex;
        private Archive arc;
        /// <summary>
        /// Shared ODBC connection, created on first use by GetFoldersByFields or GetFieldInfo and
        /// reopened when it is not open.
        /// </summary>
        private OdbcConnection conn;
        private bool bOnlySel;
        DataTable m_dtProjectDocsSearch;

        /// <summary>
        /// Factory for the search table object, virtual so that derived controls can supply their
        /// own. It passes the result columns, the field/value filter pairs, an extra SQL filter,
        /// the user's maximum hit count and the last-revision flag, together with settings read
        /// from the user context.
        /// </summary>
        protected virtual common_cs.SuchTabTypedExt CreateSuchTabTyped(FelderbeschrBase[] resultColumns, Tuple<FelderbeschrBase, string>[] dataFilter, string customSQLFilter)
        {

            common_cs.STT_GLB_SETTINGS settings = common_cs.STT_GLB_SETTINGS.FromUserContext(Context.UserContext);
            return new common_cs.SuchTabTypedExt(resultColumns, dataFilter, customSQLFilter, Context.UserContext.Data.VIEW_MAXTREFFER, m_bSearchLastRevisionDocs, settings, false);
        }

        #region OnSearchCompleted

        /// <summary>
        /// Runs after a search. It selects the first hit and calls ShowFirstSelectedDocVersion, and
        /// with exactly one hit it also runs the double-click handler on that row as if the user
        /// had double-clicked it. An empty result changes nothing.
        /// </summary>
        protected virtual void OnSearchCompleted() 
        {
            if (this.TrefferListe.Rows.Count > 0)
            {
                this.TrefferListe.Selected.Rows.Add(this.TrefferListe.Rows[0]);                
                this.ShowFirstSelectedDocVersion();
                if (this.TrefferListe.Rows.Count == 1)
                {
                    DoubleClickRowEventArgs args = new DoubleClickRowEventArgs(this.TrefferListe.Rows[0], RowArea.Cell);
                    this.UltraGrid_DoubleClickRow(this.TrefferListe, args);
                }

            }
        }


        private System.ComponentModel.IContainer components;
        /// <summary>
        /// TrefferListe and versionReport are the two grids searched by ActivateSelectedUID and
        /// bound to contextMenuStrip1 in BindContextMenue.
        /// </summary>
        protected Infragistics.Win.UltraWinGrid.UltraGrid TrefferListe;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exportTrefferlisteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markierteAnsehenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nachrichtSendenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unicaptureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verfolgenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projektzugehörigkeitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markierteToolStripMenuItem;
        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
        private Infragistics.Win.UltraWinGrid.UltraGridPrintDocument ultraGridPrintDocument1;
        private Infragistics.Win.UltraWinGrid.DocumentExport.UltraGridDocumentExporter ultraGridDocumentExporter1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem selektierteToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinGrid.UltraGrid versionReport;
        private System.Windows.Forms.ToolStripMenuItem systemfelderAnzeigenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markierteDruckenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator cToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator tToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator dToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ausscheckenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem heftungBearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiOrginale;
        private System.Windows.Forms.ToolStripMenuItem dateiHinzufügenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmi_workflowAnsicht;
        private System.Windows.Forms.ToolStripMenuItem veröffentlichenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiedervorlageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alsVorgangToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alsMailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alsDeepLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem speichernUnterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendenAlsEMailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmi_SendAsWorkflow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem sendenAlsExterneDMSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyAsLincToClipboard;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowChainDocs;
        private System.Windows.Forms.ToolStripMenuItem tsmi_VerlinkungAdd;


        #endregion
    }
}
