/*
 * Offers search filters for documents and turns the filled-in ones into lists of matching document
 * IDs within one batch (STAPEL_ID), using ODBC queries. GetFilters combines fixed filters for
 * document name and workflow name with index-field filters read from the database, each keeping
 * the display name it should show. GetFilteredDocIDs runs one query per filter category; a
 * category with no filled-in values returns null and is ignored, while the others are intersected.
 * Within a category, values are OR'ed as substring LIKE matches, except index fields, whose
 * conditions are appended with AND and whose FilterArt 14 or 7 values are expanded into several
 * comparison strings first.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Context;

namespace UAManagement.CustomFilter
{
    public static class CustomFilterHelper
    {
        /// <summary>
        /// Order of the result is doc-name filter, workflow-name filter, then the index filters
        /// sorted by display name.
        /// </summary>
        public static List<CustomFilter> GetFilters(int modul, CBaseSystemContext baseSystemContext, string sKuerzel)
        {
            List<CustomFilter> filters = new List<CustomFilter>();
            List<CustomFilter> filtersForDocName = GetFiltersForDocName();
            filters.AddRange(filtersForDocName);

            List<CustomFilter> filtersForWorkflowName = GetFiltersForWorkflowName();
            filters.AddRange(filtersForWorkflowName);

            List<CustomFilter> filtersForIndex = GetFiltersForIndex(modul, baseSystemContext, sKuerzel);
            filters.AddRange(filtersForIndex);

            return filters;
        }

        /// <summary>
        /// UpdateResult treats null as "category not used" and a list (even an empty one) as a
        /// constraint. For example, index {1,2,3} and doc name {2,3,4} give {2,3}; a null workflow
        /// result leaves {2,3}. If every category is null, the result is empty, or with inverted
        /// every document ID of the batch. Inverted otherwise returns the batch IDs not in the
        /// intersection.
        /// </summary>
        public static List<string> GetFilteredDocIDs(string sConnStrUD, string sStapelID, List<CustomFilter> customFilters, bool inverted = false)
        {
            IEnumerable<string> result = null;
            List<string> docIDsForIndex = GetFilteredDocIDsForIndex(sConnStrUD, sStapelID, customFilters);
            result = UpdateResult(result, docIDsForIndex);

            List<string> docIDsForDocName = GetFilteredDocIDsForDocOrFolderName(sConnStrUD, sStapelID, customFilters, CustomFilterTypes.DocName);
            result = UpdateResult(result, docIDsForDocName);

            List<string> docIDsForFolderName = GetFilteredDocIDsForDocOrFolderName(sConnStrUD, sStapelID, customFilters, CustomFilterTypes.FolderName);
            result = UpdateResult(result, docIDsForFolderName);

            List<string> docIDsForWorkflowName = GetFilteredDocIDsForWorkflowName(sConnStrUD, sStapelID, customFilters);
            result = UpdateResult(result, docIDsForWorkflowName);

            if (inverted)
            {
                return Invert(sConnStrUD, sStapelID, result);
            }

            return result != null ? result.ToList() : new List<string>();
        }

        /// <summary>
        /// Modul 0 reads the capture fields of the base Rechnungsordner for the Fibu. Other modules
        /// query FELDER joined with the table sKuerzel + "_ORDNER". Both paths fill filters with
        /// IndexField type, name and FilterArt.
        /// </summary>
        public static List<CustomFilter> GetFiltersForIndex(int modul, CBaseSystemContext baseSystemContext, string sKuerzel)
        {
            List<CustomFilter> filters = new List<CustomFilter>();

            if (modul == 0)
            {
                using (OdbcConnection conODBC = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    conODBC.Open();

                    var basisRechnungnsordnerId = Archiv.Feld.GetBasisRechnungsordnerID(baseSystemContext.ConContext.Fibu);
                    Archiv.FelderbeschrBase[] erfassungFields = Archiv.Feld.GetAllErfassungFields(basisRechnungnsordnerId, conODBC);

                    if (erfassungFields != null)
                    {
                        foreach (var erf in erfassungFields)
                        {
                            CustomFilter fExtern = new CustomFilter
                            {
                                CustomFilterType = CustomFilterTypes.IndexField,
                                FilterName = erf._externName,
                                FilterArt = erf._art
                            };
                            filters.Add(fExtern);
                        }
                    }
                }
            }
            else if (sKuerzel != null && sKuerzel.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
            {
                using (OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();

                    // Excludes the A_Name, A_Datum and A_Zeit fields; DISTINCT keeps one row per
                    // NAME/ART pair.
                    using (OdbcCommand com = new OdbcCommand(@"
                        SELECT distinct NAME, ART FROM FELDER join " + sKuerzel +
                        @"_ORDNER as USER_ORDNER on FELDER.ARO = USER_ORDNER.ARO
                        where NAME<>'A_Name' and NAME<>'A_Datum' and NAME<>'A_Zeit' order by NAME
                    ", con))
                    {
                        using (OdbcDataReader dr = com.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                String name = dr["NAME"].ToString();
                                CustomFilter fExtern = new CustomFilter
                                {
                                    CustomFilterType = CustomFilterTypes.IndexField,
                                    FilterName = name,
                                    FilterArt = Convert.ToInt32(dr["ART"])
                                };
                                filters.Add(fExtern);
                            }
                        }
                    }
                }
            }

            //Extern Feldbeschr
            var displayFields = Archiv.Feld.GetDisplayNamesForFieldNames(baseSystemContext, filters.Select(x => x.FilterName).ToList());
            // Only filters whose FilterName has an entry in displayFields survive; the others are
            // dropped from the returned list. The surviving filters get FilterDisplayName set and
            // are sorted by it.
            var listToEdit = filters.Where(x => displayFields.ContainsKey(x.FilterName));
            listToEdit.ToList().ForEach(x => { x.FilterDisplayName = displayFields[x.FilterName]; });

            return listToEdit.OrderBy(x => x.FilterDisplayName).ToList();
        }

        private static List<CustomFilter> GetFiltersForDocName()
        {
            return new List<CustomFilter>{
                new CustomFilter{CustomFilterType = CustomFilterTypes.DocName, FilterName="Heftungsname", FilterDisplayName="Heftungsname"}
            };
        }

        private static List<CustomFilter> GetFiltersForFolderName()
        {
            return new List<CustomFilter> {
                new CustomFilter{CustomFilterType = CustomFilterTypes.FolderName, FilterName="Mappenname", FilterDisplayName="Mappenname"}
            };
        }

        private static List<CustomFilter> GetFiltersForWorkflowName()
        {
            return new List<CustomFilter> {
                new CustomFilter{CustomFilterType = CustomFilterTypes.WorkflowName, FilterName="Workflowname", FilterDisplayName="Workflowname"}
            };
        }

        /// <summary>
        /// Intersect is deferred and also removes duplicate IDs. A null toIntersect leaves result
        /// unchanged, and a null result is replaced by toIntersect.
        /// </summary>
        private static IEnumerable<string> UpdateResult(IEnumerable<string> result, IEnumerable<string> toIntersect)
        {
            if (toIntersect != null)
            {
                if (result != null)
                {
                    return result.Intersect(toIntersect);
                }
                else
                {
                    return toIntersect;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one "?" per ID, e.g. three IDs give "NOT IN (?,?,?)". ODBC binds "?" by position,
        /// so the batch ID is added first and the IDs follow in list order. With a null or empty
        /// list the NOT IN clause is left out and every document ID of the batch is returned.
        /// </summary>
        private static List<string> Invert(string sConnStrUD, string sStapelID, IEnumerable<string> idListToInvert)
        {
            List<string> invertedResult = new List<string>();

            string idsToInvert = null;
            List<string> idValuesToInvert = null;

            if (idListToInvert != null && idListToInvert.Any())
            {
                idValuesToInvert = idListToInvert.ToList();
                IEnumerable<string> tmpListToInvert = idValuesToInvert.Select(x => "?");
                idsToInvert = string.Join(",", tmpListToInvert);
            }

            using (OdbcConnection odbcConn = new OdbcConnection(sConnStrUD))
            {
                odbcConn.Open();
                string odbcCommandTextToInvert = @"
                    SELECT DISTINCT SYS_DMS_HEFT.ID FROM SYS_MAPPEN
                    JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
                    WHERE SYS_MAPPEN.STAPEL_ID = ?
                ";

                if (idsToInvert != null)
                {
                    odbcCommandTextToInvert += " AND SYS_DMS_HEFT.ID NOT IN (" + idsToInvert + ")";
                }

                using (OdbcCommand odbcCmd = new OdbcCommand(odbcCommandTextToInvert, odbcConn))
                {
                    odbcCmd.Parameters.AddWithValue("", sStapelID);
                    if (idValuesToInvert != null)
                    {
                        foreach (string id in idValuesToInvert)
                        {
                            odbcCmd.Parameters.AddWithValue("", id);
                        }
                    }
                    using (OdbcDataReader dr = odbcCmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            invertedResult.Add(dr["ID"].ToString());
                        }
                    }
                }
            }
            return invertedResult;
        }

        /// <summary>
        /// Returns null when no workflow-name filter has a value, so the caller ignores this
        /// category. Otherwise it returns a list, possibly empty.
        /// </summary>
        private static List<string> GetFilteredDocIDsForWorkflowName(string sConnStrUD, string sStapelID, List<CustomFilter> customFilters)
        {
            List<string> result = null;
            IEnumerable<CustomFilter> filtersForWorkflowNames = customFilters.Where(x => x.CustomFilterType == CustomFilterTypes.WorkflowName && !string.IsNullOrEmpty(x.FilterValue));
            if (filtersForWorkflowNames.Any())
            {
                result = new List<string>();
                using (OdbcConnection odbcConn = new OdbcConnection(sConnStrUD))
                {
                    odbcConn.Open();

                    // "0=1" lets each filter append " OR ..." the same way; the parenthesis is
                    // closed after the loop. Two values "A" and "B" give "(0=1 OR WFPOOL.NAME LIKE
                    // ? OR WFPOOL.NAME LIKE ?)" with parameters batch ID, "%A%", "%B%".
                    string odbcCommandTextWF = @"
                        SELECT DISTINCT SYS_DMS_HEFT.ID FROM SYS_MAPPEN
                        JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
                        JOIN SYS_WF_ARC ON SYS_WF_ARC.DOC_ID = SYS_DMS_HEFT.ID
                        JOIN WFPOOL ON WFPOOL.SYS_ID = SYS_WF_ARC.WF_ID
                        WHERE SYS_MAPPEN.STAPEL_ID = ? AND (0=1
                    ";
                    using (OdbcCommand odbcCmdWF = new OdbcCommand(odbcCommandTextWF, odbcConn))
                    {
                        odbcCmdWF.Parameters.AddWithValue("", sStapelID);
                        foreach (CustomFilter f in filtersForWorkflowNames)
                        {
                            odbcCmdWF.CommandText += " OR WFPOOL.NAME LIKE ?";
                            odbcCmdWF.Parameters.AddWithValue("", "%" + f.FilterValue + "%");
                        }
                        odbcCmdWF.CommandText += ")";

                        using (OdbcDataReader dr = odbcCmdWF.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string curID = dr["ID"].ToString();
                                result.Add(curID);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Any filterType other than DocName or FolderName throws. DocName matches
        /// SYS_DMS_HEFT.NAME and FolderName matches SYS_MAPPEN.NAME, but both return document IDs.
        /// As with workflows, the method returns null when no filter of that type has a value.
        /// </summary>
        private static List<string> GetFilteredDocIDsForDocOrFolderName(string sConnStrUD, string sStapelID, List<CustomFilter> customFilters, CustomFilterTypes filterType)
        {
            if (filterType != CustomFilterTypes.DocName && filterType != CustomFilterTypes.FolderName)
            {
                throw new Exception("Es sind nur die folgenden Filtertypen erlaubt: CustomFilterTypes.DocName oder CustomFilterTypes.FolderName");
            }
            List<string> result = null;
            string tableName = filterType == CustomFilterTypes.DocName ? "SYS_DMS_HEFT" : "SYS_MAPPEN";
            IEnumerable<CustomFilter> filtersForDocNames = customFilters.Where(x => x.CustomFilterType == filterType && !string.IsNullOrEmpty(x.FilterValue));
            if (filtersForDocNames.Any())
            {
                result = new List<string>();
                using (OdbcConnection odbcConn = new OdbcConnection(sConnStrUD))
                {
                    odbcConn.Open();

                    string odbcDocNameFolderNameCommandText = @"
                        SELECT DISTINCT SYS_DMS_HEFT.ID FROM SYS_MAPPEN
                        JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
                        WHERE SYS_MAPPEN.STAPEL_ID = ? AND (0=1
                    ";
                    using (OdbcCommand odbcCmdForDocName = new OdbcCommand(odbcDocNameFolderNameCommandText, odbcConn))
                    {
                        odbcCmdForDocName.Parameters.AddWithValue("", sStapelID);

                        foreach (CustomFilter docNameFilter in filtersForDocNames)
                        {
                            odbcCmdForDocName.CommandText += " OR " + tableName + ".NAME LIKE ?";
                            odbcCmdForDocName.Parameters.AddWithValue("", "%" + docNameFilter.FilterValue + "%");
                        }
                        odbcCmdForDocName.CommandText += ")";

                        using (OdbcDataReader dr = odbcCmdForDocName.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string curID = dr["ID"].ToString();
                                result.Add(curID);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no index filter has a value. The selected column is HEFT_ID, so the
        /// reader reads "HEFT_ID" rather than "ID".
        /// </summary>
        private static List<string> GetFilteredDocIDsForIndex(string sConnStrUD, string sStapelID, List<CustomFilter> customFilters)
        {
            List<string> result = null;
            IEnumerable<CustomFilter> indexFilters = customFilters.Where(x => x.CustomFilterType == CustomFilterTypes.IndexField && !string.IsNullOrEmpty(x.FilterValue));
            if (indexFilters.Any())
            {
                result = new List<string>();
                using (OdbcConnection odbcConn = new OdbcConnection(sConnStrUD))
                {
                    odbcConn.Open();
                    string odbcCommandTextForIndex = @"
                        SELECT DISTINCT SYS_INDEX.HEFT_ID FROM SYS_MAPPEN
                        JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
                        JOIN SYS_INDEX ON SYS_INDEX.HEFT_ID = SYS_DMS_HEFT.ID
                        WHERE SYS_MAPPEN.STAPEL_ID = ?
                    ";
                    using (OdbcCommand odbcCmdForIndexFields = new OdbcCommand(odbcCommandTextForIndex, odbcConn))
                    {
                        odbcCmdForIndexFields.Parameters.AddWithValue("", sStapelID);

                        // Must run after the batch parameter is added, because the appended
                        // conditions add their "?" parameters in positional order behind it.
                        BuildSysIndexTabQueryForIndex(odbcCmdForIndexFields, indexFilters);

                        using (OdbcDataReader dr = odbcCmdForIndexFields.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string heftId = dr["HEFT_ID"].ToString();
                                result.Add(heftId);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Each filter appends its conditions with AND to the same query, each pairing a
        /// SYS_INDEX.NAME match with a WERT condition. Parameters are added right after the
        /// matching text so the positions line up.
        /// </summary>
        private static void BuildSysIndexTabQueryForIndex(OdbcCommand odbcCmd, IEnumerable<CustomFilter> customFilters)
        {
            foreach (CustomFilter indexFieldFilter in customFilters)
            {
                // For FilterArt 14 or 7 the value is expanded into several strings. A full input,
                // with three parts, is compared by equality on CAST(WERT AS CHAR) against each
                // string. Partial input uses LIKE against each string, which carries its own "%".
                // If no strings result, the code falls back to the plain substring LIKE.
                if (indexFieldFilter.FilterArt == 14 || indexFieldFilter.FilterArt == 7)
                {
                    string[] combinations = GetIndexSearchValidDateCombinations(indexFieldFilter.FilterValue, out bool bIsFullDateString);

                    if (combinations.Length > 0)
                    {
                        if (bIsFullDateString)
                        {
                            odbcCmd.CommandText += " AND SYS_INDEX.NAME = ? AND (CAST(SYS_INDEX.WERT AS CHAR) = ?";
                            odbcCmd.Parameters.AddWithValue("", indexFieldFilter.FilterName);
                            odbcCmd.Parameters.AddWithValue("", combinations[0]);

                            for (int i = 1; i < combinations.Length; i++)
                            {
                                odbcCmd.CommandText += " OR CAST(SYS_INDEX.WERT AS CHAR) = ?";
                                odbcCmd.Parameters.AddWithValue("", combinations[i]);
                            }

                            odbcCmd.CommandText += ")";
                        }
                        else
                        {
                            odbcCmd.CommandText += " AND SYS_INDEX.NAME = ? AND (SYS_INDEX.WERT like ?";
                            odbcCmd.Parameters.AddWithValue("", indexFieldFilter.FilterName);
                            odbcCmd.Parameters.AddWithValue("", combinations[0]);

                            for (int i = 1; i < combinations.Length; i++)
                            {
                                odbcCmd.CommandText += " OR SYS_INDEX.WERT like ?";
                                odbcCmd.Parameters.AddWithValue("", combinations[i]);
                            }

                            odbcCmd.CommandText += ")";
                        }
                    }
                    else
                    {
                        odbcCmd.CommandText += " AND SYS_INDEX.NAME = ? AND SYS_INDEX.WERT like ?";
                        odbcCmd.Parameters.AddWithValue("", indexFieldFilter.FilterName);
                        odbcCmd.Parameters.AddWithValue("", "%" + indexFieldFilter.FilterValue + "%");
                    }
                }
                else
                {
                    odbcCmd.CommandText += " AND SYS_INDEX.NAME = ? AND SYS_INDEX.WERT like ?";
                    odbcCmd.Parameters.AddWithValue("", indexFieldFilter.FilterName);
                    odbcCmd.Parameters.AddWithValue("", "%" + indexFieldFilter.FilterValue + "%");
                }
            }
        }

        /// <summary>
        /// Runs two independent passes, splitting on '.' and then on '/', and adds the strings of
        /// both to one array. The flag is set by any three-part split, even one that produces no
        /// strings, and the caller then falls back to substring LIKE. The current year is read once
        /// for both passes.
        /// </summary>
        private static string[] GetIndexSearchValidDateCombinations(string indexFieldValue, out bool bIsFullDateString)
        {
            //dd.MM.yyyy ODER yyyy-MM-dd
            /// mögliche Suchen:
            /// 16.07.2021 = zeitlich == true; 11.06 = zeitlich == false; .06 oder .2019 = zeitlich == false; .2019 = zeitlich == false
            /// -07-2021 oder 2021-07 = zeitlich == false; 07 = zeitlich == false
            /// 
            DateTime dateTimeNow = DateTime.Now;
            List<string> allCombinations = new List<string>();
            bIsFullDateString = false;
            string[] splitResult = indexFieldValue.Split('.');

            if (splitResult != null && splitResult.Length > 0)
            {
                // Day and month are padded to two digits. "5.7.2021" gives the original "5.7.2021"
                // (unpadded) and "2021-07-05". A two-digit year borrows the first two digits of
                // the current year, so "16.07.21" with a year starting "20" gives "2021-07-16" and
                // "16.07.2021". A one-digit year borrows three digits. Other year lengths add
                // nothing.
                if (splitResult.Length == 3)
                {
                    if (splitResult[0].Length < 2)
                    {
                        splitResult[0] = "0" + splitResult[0];
                    }

                    if (splitResult[1].Length < 2)
                    {
                        splitResult[1] = "0" + splitResult[1];
                    }

                    bIsFullDateString = true;
                    if (splitResult[2].Length == 4)
                    {
                        //passt schon alles, wie eingegeben wurde / soll bleibt also unverändert
                        allCombinations.Add(indexFieldValue);
                        //Sicherheitshalber noch das yyyy-MM-dd Format
                        allCombinations.Add(splitResult[2] + "-" + splitResult[1] + "-" + splitResult[0]);
                    }
                    else if (splitResult[2].Length == 2)
                    {
                        string year = dateTimeNow.Year.ToString();
                        allCombinations.Add(string.Format("{0}{1}{2}-{3}-{4}", year[0], year[1], splitResult[2], splitResult[1], splitResult[0]));
                        allCombinations.Add(string.Format("{0}.{1}.{2}{3}{4}", splitResult[0], splitResult[1], year[0], year[1], splitResult[2]));
                        //dd.MM.yy
                    }
                    else if (splitResult[2].Length == 1)
                    {
                        string year = dateTimeNow.Year.ToString();
                        allCombinations.Add(string.Format("{0}{1}{2}{3}-{4}-{5}", year[0], year[1], year[2], splitResult[2], splitResult[1], splitResult[0]));
                        allCombinations.Add(string.Format("{0}.{1}.{2}{3}{4}{5}", splitResult[0], splitResult[1], year[0], year[1], year[2], splitResult[2]));
                        //dd.MM.y
                    }
                }
                else if (splitResult.Length == 2)
                {
                    if (splitResult[0].Length < 2)
                    {
                        splitResult[0] = "0" + splitResult[0];
                    }

                    if (splitResult[1].Length < 2)
                    {
                        splitResult[1] = "0" + splitResult[1];
                    }

                    if (splitResult[1].Length == 4)
                    {
                        allCombinations.Add(splitResult[1] + "-" + splitResult[0] + "-%");
                        allCombinations.Add("%." + splitResult[0] + "." + splitResult[1]);
                    }
                    else
                    {
                        allCombinations.Add("%-" + splitResult[1] + "-" + splitResult[0]);
                        allCombinations.Add(splitResult[0] + "." + splitResult[1] + ".%");
                    }
                }
                else if (splitResult.Length == 1)
                {
                    if (splitResult[0].Length < 2)
                    {
                        splitResult[0] = "0" + splitResult[0];
                    }

                    if (splitResult[0].Length == 2)
                    {
                        allCombinations.Add("%-" + splitResult[0]);
                        allCombinations.Add(splitResult[0] + ".%");
                    }
                    else if (splitResult[0].Length == 4)
                    {
                        allCombinations.Add(splitResult[0] + "-%");
                        allCombinations.Add("%." + splitResult[0]);
                    }
                }
            }

            splitResult = indexFieldValue.Split('/');
            if (splitResult != null && splitResult.Length > 0)
            {
                // Slash parts are not padded. "1/2/2021" gives "1/2/2021" and "2021-2-1". Two- or
                // one-digit years are prefixed with digits of the current year, one string with a
                // leading "%" and one with a trailing "%".
                if (splitResult.Length == 3)
                {
                    bIsFullDateString = true;
                    if (splitResult[2].Length == 4)
                    {
                        //passt schon alles, wie eingegeben wurde / soll bleibt also unverändert
                        allCombinations.Add(indexFieldValue);
                        //Sicherheitshalber noch das Format mit Bindestrichen
                        allCombinations.Add(splitResult[2] + "-" + splitResult[1] + "-" + splitResult[0]);
                    }
                    else if (splitResult[2].Length == 2)
                    {
                        string year = dateTimeNow.Year.ToString();
                        //Dieser Fall wird wohl nie vorkommen, aber sicherheitshalber trotzdem getestet
                        allCombinations.Add(string.Format("%{0}{1}{2}", year[0], year[1], splitResult[2]));
                        allCombinations.Add(string.Format("{0}{1}{2}%", year[0], year[1], splitResult[2]));
                    }
                    else if (splitResult[2].Length == 1)
                    {
                        string year = dateTimeNow.Year.ToString();
                        //Dieser Fall wird wohl nie vorkommen, aber sicherheitshalber trotzdem getestet
                        allCombinations.Add(string.Format("%{0}{1}{2}{3}", year[0], year[1], year[2], splitResult[2]));
                        allCombinations.Add(string.Format("{0}{1}{2}{3}%", year[0], year[1], year[2], splitResult[2]));
                    }
                }
            }

            return allCombinations.ToArray();
        }
    }
}
