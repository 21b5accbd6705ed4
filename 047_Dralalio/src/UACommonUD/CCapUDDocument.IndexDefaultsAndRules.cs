/*
 * Fills the captured index data of documents with default values, and runs document-level checks
 * and rules over the pages' OCR text. All CompleteIndexWithDefaultValues overloads end in the
 * connection-based one. It copies the index info into a dictionary, hashes it, fills the values
 * field by field, writes the dictionary back and reports whether the hash changed.
 * CompleteIndexFieldsWithDefaults walks every document of a folder through that path and saves
 * only the documents reported as changed. The instance methods work on this document's page
 * collection and contexts. They test whether the invoice number appears on every page, run a
 * duplicate check, and apply additional-field and split rules from a mask, which add split rows to
 * the passed index.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Dralalio.UACommon;
using UAManagement.Fibu;
using System.Text;
using Dralalio.UACommon;
using Dralalio.UACommonUD.Konten;
using Dralalio.Context;
using Dralalio.Common;
using UAManagement.Archiv;
using common_cs;
using UAManagement.Helpers;
using UAManagement.Capture;
using UAManagement.Context;
using System.Data.Odbc;
using System.Data;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.Exceptions;
using UAManagement;
using System.Text.RegularExpressions;
using Ionic.Zip;

using ExtendedDocIndex = Dralalio.UACommon.ExtendedDocIndex;
namespace Dralalio.UACommonUD
{
	public partial class CCapUDDocument : CDocument
	{
        #region Vervollstaendigung der erfassten Indexdaten mit Standartwerten
        /// <summary>
        /// Picks the field list by module. SP reads the sorted descriptions from the user context.
        /// CAP reads them from the database for the normal mask and appends a Währung field whose
        /// info is "EUR", so a missing currency is filled with "EUR" by the default branch. Any
        /// other module returns false without touching the index. Fibu, connection and static
        /// custom mask config come from the user's system context.
        /// </summary>
        public static bool CompleteIndexWithDefaultValuesAlt(string sZielARO, DateTime? firstPageCreateDate, Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex, CUserContext userContext, UniarchModul modul,  OdbcConnection con)
        {
            List<Feldbeschreibung> 	localizedFields = null;
            if (modul== UniarchModul.SP)
                localizedFields = userContext.Data.GetFildsDescriptionListSorted(sZielARO);
            else if (modul == UniarchModul.CAP)
            {
                localizedFields = CAROFieldHelpers.GetFildsDescriptionListSorted(sZielARO, con, false, CAROFieldHelpers.FieldSelectType.ForNormaleMask);
                //Das Feld Währung fehlt aber noch in der Liste
                Feldbeschreibung f=new Feldbeschreibung()
                {
                    art = 1009,
                    szName = "Währung",
                    szInfo = "EUR",
                };
                // Appended after the database fields, so the currency field is processed last.
                localizedFields.Add(f);
            }
            else
            {
                return false;
            }
            return CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate, capIndex, (int)userContext.Data.SystemContext.Data.Fibu, localizedFields.ToArray(),con, userContext.Data.SystemContext.Data.GetStaticCustomMaskConfig());
        }
        /// <summary>
        /// Opens a connection of its own from the connection string for one completion and
        /// delegates to the connection overload. The connection is disposed when the call returns
        /// or throws.
        /// </summary>
        public static bool CompleteIndexWithDefaultValues(string sZielARO, DateTime? firstPageCreateDate, Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex, int nFibu, Feldbeschreibung[] fields, string sConnStr, FieldInputMaskConfig custumMaskConf)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStr))
            {
                con.Open();
                return CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate, capIndex, nFibu, fields, con, custumMaskConf);
            }
        }

        /// <summary>
        /// Same body as the string overload above: opens its own connection and delegates to the
        /// connection-based completion.
        /// </summary>
        public static bool CompleteIndexWithDefaultValuesAlt(string sZielARO, DateTime? firstPageCreateDate, Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex, int nFibu, Feldbeschreibung[] fields, string sConnStr, FieldInputMaskConfig custumMaskConf)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStr))
            {
                con.Open();
                return CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate, capIndex, nFibu, fields, con, custumMaskConf);
            }
        }

        /// <summary>
        /// Returns true when the index after completion differs from the index before. The two
        /// states are compared by MD5 over a canonical text form built at the start and again at
        /// the end.
        /// </summary>
        public static bool CompleteIndexWithDefaultValues(string sZielARO, DateTime? firstPageCreateDate, Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex, int nFibu, Feldbeschreibung[] fields, OdbcConnection con, FieldInputMaskConfig custumMaskConf)
        {
            StringBuilder strBld = new StringBuilder();

            // All later steps edit this dictionary copy; capIndex itself changes only at the final
            // SetInfoData.
            Dictionary<string, string> sIdxText = Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection.GetDictionary(capIndex.DocIndex.GetInfoData());
            // Canonical form is KEY:value| per entry, with upper-cased keys in dictionary order.
            // For example, Lieferant=4711 gives "LIEFERANT:4711|", and a null value gives "KEY:|".
            foreach (KeyValuePair<string, string> kvp in sIdxText)
            {
                strBld.Append(kvp.Key.ToUpper());
                strBld.Append(":");
                if (kvp.Value != null)
                {
                    strBld.Append(kvp.Value);
                }
                strBld.Append("|");
            }
            string shaStr = strBld.ToString();

            // Hash of the state before any default is applied; compared with the hash at the end
            // to produce the return value.
            string beforeMd5Doc = MD5Std.ComputeMD5(shaStr);
            string mandName;
            string mandNr;
            // Mandant number and name for the target ARO. A non-empty number turns on the
            // overwriting of MANDANT and MANDANTNAME below.
            CAROFieldHelpers.GetMandInfo(sZielARO, out mandNr, out mandName, nFibu, con);
            bool show_mand_in_mask = !string.IsNullOrEmpty(mandNr);

            bool bApendedFieldsInMask = false;
            // The mask filter applies only when SYSPARA_ has a row ApendedFieldsInMask whose
            // INT_WERT reads as "1". No row, or any other value, leaves it off.
            using (var cmd = new OdbcCommand("select INT_WERT from SYSPARA_ where NAME = 'ApendedFieldsInMask'", con))
            {
                using (var odr = cmd.ExecuteReader())
                {
                    if (odr.Read())
                    {
                        bApendedFieldsInMask = (odr["INT_WERT"].ToString() == "1");
                    }
                }
            }

            // Every field that passes the mask filter leaves the type branches with its key
            // present in the dictionary, which the numeric and decimal checks rely on when they
            // index by name.
            foreach (Feldbeschreibung field in fields)
            {
                // With the flag on and a non-empty custom mask config, a field missing from the
                // config or marked not visible is skipped entirely: no default and no number
                // cleanup. Names are compared upper-cased, and two config entries with the same
                // name make SingleOrDefault throw.
                if (bApendedFieldsInMask && custumMaskConf != null && custumMaskConf.Fields != null && custumMaskConf.Fields.Length > 0)
                {
                    FieldElement fi = custumMaskConf.Fields.SingleOrDefault(f => f.Name.ToUpper() == field.szName.ToUpper());
                    if (fi == null || fi != null && !fi.Visible) continue;
                }
                // Type 13 is always overwritten with the value GetDBFieldValue derives from the
                // field and the current dictionary, replacing whatever was captured.
                if (field.art == 13)
                {
                    string fieldVal = CAROFieldHelpers.GetDBFieldValue(field, sIdxText);
                    sIdxText[field.szName] = fieldVal;
                }
                else if (field.art == 14)
                {
                    // Type 14 is filled only when the value is missing or empty, from
                    // GetDateFieldValue with the first-page creation date passed in, which may be
                    // null.
                    string value = sIdxText.ContainsKey(field.szName) ? sIdxText[field.szName] : "";
                    if (string.IsNullOrEmpty(value))
                    {
                        string std = CAROFieldHelpers.GetDateFieldValue(field, sIdxText, firstPageCreateDate);
                        sIdxText[field.szName] = std;
                    }
                }
                else if (field.art == 16)
                {
                    // Type 16 is a checkbox. A missing value takes the default from the info
                    // string as "1" or "0". An existing value is normalised so only "1" stays "1";
                    // for example, "true" or "X" becomes "0".
                    CheckBoxInfo cbInfo = CheckBoxInfo.GetFromInfoString(field.szInfo);
                    string cbvalue = cbInfo.Standard ? "1" : "0";
                    if (!sIdxText.ContainsKey(field.szName))
                    {
                        sIdxText[field.szName] = cbvalue;
                    }
                    else
                    {
                        sIdxText[field.szName] = (sIdxText[field.szName] == "1") ? "1" : "0";
                    }
                }
                else
                {
                    // All other types take szInfo as default only when the key is missing; an
                    // existing empty string is kept.
                    if (!sIdxText.ContainsKey(field.szName))
                    {
                        sIdxText[field.szName] = field.szInfo;
                    }
                    // With a mandant number known, MANDANT and MANDANTNAME (matched
                    // case-insensitively) are overwritten even when captured values exist.
                    if (show_mand_in_mask)
                    {
                        if (field.szName.ToUpper() == "MANDANT")
                        {
                            sIdxText[field.szName] = mandNr;
                        }
                        if (field.szName.ToUpper() == "MANDANTNAME")
                        {
                            sIdxText[field.szName] = mandName;
                        }
                    }
                }

                // A value that parses as long is kept, or rewritten without leading zeros when
                // bOhneNullen is set; for example, "00042" becomes "42". Anything unparsable,
                // including an empty string, is cleared; for example, "12a" becomes "".
                if (field.bNumWert)
                {
                    long int64;
                    string s = sIdxText[field.szName];
                    if (long.TryParse(s, out int64))
                    {
                        if (field.bOhneNullen)
                            sIdxText[field.szName] = int64.ToString();
                    }
                    else
                    {
                        sIdxText[field.szName] = string.Empty;
                    }
                }
                // The decimal pattern admits an optional minus, at most 15 digits in total and at
                // most one separator (comma, slash or dot), which may also follow the last digit.
                if (field.bDezimalWert)
                {
                    //valid examples: 123, 1447852147852147854, -216.36
                    if (Regex.IsMatch(sIdxText[field.szName], @"(^[-]{0,1}\d{1,15}[,/.]{0,1}$)|(^[-]{0,1}\d{1}[,/.]{1}\d{1,14}$)|(^[-]{0,1}\d{2}[,/.]{1}\d{1,13}$)|(^[-]{0,1}\d{3}[,/.]{1}\d{1,12}$)|(^[-]{0,1}\d{4}[,/.]{1}\d{1,11}$)|(^[-]{0,1}\d{5}[,/.]{1}\d{1,10}$)|(^[-]{0,1}\d{6}[,/.]{1}\d{1,9}$)|(^[-]{0,1}\d{7}[,/.]{1}\d{1,8}$)|(^[-]{0,1}\d{8}[,/.]{1}\d{1,7}$)|(^[-]{0,1}\d{9}[,/.]{1}\d{1,6}$)|(^[-]{0,1}\d{10}[,/.]{1}\d{1,5}$)|(^[-]{0,1}\d{11}[,/.]{1}\d{1,4}$)|(^[-]{0,1}\d{12}[,/.]{1}\d{1,3}$)|(^[-]{0,1}\d{13}[,/.]{1}\d{1,2}$)|(^[-]{0,1}\d{14}[,/.]{1}\d{1}$)") && double.TryParse(Regex.Replace(sIdxText[field.szName], "[,/.]", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out double double64))
                    {
                        // The separator was replaced by the current culture's decimal separator
                        // before parsing, so "-216,36" and "-216.36" both parse; the result is
                        // written in "G" format of the current culture. A value failing either the
                        // pattern or the parse is cleared.
                        sIdxText[field.szName] = double64.ToString("G");
                    }
                    else sIdxText[field.szName] = string.Empty;
                }
            }

            // Receives the parsed mandant number. It stays 0 when mandNr is empty or not an
            // integer, which skips the supplier text block below.
            int ima = 0;
            // Lieferscheintext is filled from the supplier account's name only when all of these
            // hold: the target ARO is a delivery note, the mandant number is positive, Lieferant
            // is numeric, the mandant setting is WITH_KONTO_DESCRIPTION and Lieferscheintext is empty
            // or missing. A failed account lookup leaves it unchanged.
            if (int.TryParse(mandNr, out ima) && ima > 0 && common_cs.CHelpers.IsLieferschein(sZielARO))
            {
                string kreditornr = "";
                if (sIdxText.ContainsKey("Lieferant"))
                {
                    kreditornr = sIdxText["Lieferant"];
                }

                long lNr = 0;
                if (!string.IsNullOrEmpty(kreditornr) &&
                    long.TryParse(kreditornr, out lNr) &&
                    CMandantContext.GetMandanantSetting_UCTEXT_AUSWAHL(
                            ima, 0, nFibu, con) == CMandantContext.UCTEXT_AUSWAHL_RET.WITH_KONTO_DESCRIPTION)
                {
                    if (!sIdxText.ContainsKey("Lieferscheintext") ||
                        (sIdxText.ContainsKey("Lieferscheintext") && string.IsNullOrEmpty(sIdxText["Lieferscheintext"])))
                    {
                        // The account is looked up with the mandant number and the supplier number
                        // parsed above; only a result without an Error supplies BEZEICHNUNG.
                        var PKInfo = PersonenKonto.GetById(ima, 0,
                            nFibu, 0,
                            lNr, 2, con, false);

                        if (PKInfo != null && PKInfo.Error == null)
                        {
                            sIdxText["Lieferscheintext"] = PKInfo.BEZEICHNUNG;
                        }
                    }
                }
            }

            //Die Änderung wird nur durch die Trim()-Funktion erzeugt.
            Dictionary<string, string> newDic = new Dictionary<string, string>();
            // Copies the entries into a new dictionary with trimmed values and leaves out null
            // values, so those keys vanish from the saved index. Both trimming and dropping count
            // as a change in the hash comparison.
            foreach (var d in sIdxText)
            {
                if (d.Value != null)
                newDic.Add(d.Key, d.Value != null ? d.Value.Trim() : null);
            }
            //relevanter code ab hier
            strBld = new StringBuilder();
            // Rebuilt in the same KEY:value| form as the first hash, so identical content gives an
            // identical hash. For example, a captured " 4711 " trimmed to "4711" changes the hash
            // and makes the method return true.
            foreach (var kvp in newDic)
            {
                strBld.Append(kvp.Key.ToUpper());
                strBld.Append(":");
                strBld.Append(kvp.Value);
                strBld.Append("|");
            }
            shaStr = strBld.ToString();
            string afterMd5Doc = MD5Std.ComputeMD5(shaStr);

            bool blnChanged = (beforeMd5Doc != afterMd5Doc);

            // Written back whether changed or not; callers decide from the return value whether to
            // persist.
            capIndex.DocIndex.SetInfoData(ExtendedDocIndex.CapIndexCollection.GetStrKVP_Arr(newDic));
            return blnChanged;
        }

        /// <summary>
        /// Vervollstaendigt, wenn notig den Index für die Capture-Seiten
        /// </summary>
        /// <param name="sFolderID">Mappen-ID</param>
        /// <param name="baseContext">UaManagment context für die Datenbankverbindungen</param>
        public static void CompleteIndexFieldsWithDefaults(string sFolderID, UAManagement.Context.CBaseSystemContext baseContext, UniarchModul sourceModul = UniarchModul.NONE)
        {
            // This connection serves the folder lookup, the module query and the document reader.
            // Each completion call below opens a separate connection from the connection string.
            using (OdbcConnection odbc = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                odbc.Open();
                // An unknown folder id does nothing.
                FolderInfo fInfo = Folder.GetById(sFolderID, odbc);
                if (fInfo != null)
                {
                    UniarchModul UoM = UniarchModul.NONE;//Unidoc oder Uniarv
                    // Without a module from the caller, it is read from the batch the folder
                    // belongs to. No row leaves NONE, and then every document is skipped by the
                    // module check below.
                    if (sourceModul == UniarchModul.NONE)
                    {
                        //dazu stapel_id bestimmen und ermitteln ob unidoc oder uniarv
                        string stmt = "SELECT MODUL FROM SYS_STAPEL JOIN SYS_MAPPEN ON SYS_MAPPEN.STAPEL_ID = SYS_STAPEL.ID WHERE SYS_MAPPEN.ID=?";
                        OdbcCommand cmdModul = new OdbcCommand(stmt, odbc);
                        cmdModul.Parameters.AddWithValue("", sFolderID);
                        object o = cmdModul.ExecuteScalar();
                        if (o != null)
                        {
                            UoM = (UniarchModul)o;
                        }
                    }
                    else
                    {
                        UoM = sourceModul;
                    }
                    string sZiaro = string.Empty;
                    DateTime cdate = new DateTime(1900, 1, 1);

                    // One row per document of the folder, giving its ID, its target ARO and the
                    // creation date of the first page (POS=1) record with ART=0.
                    string cmdS = "select ID, SYS_DMS_DOC.ERSTELLT, SYS_DMS_HEFT.ZIELARO from SYS_DMS_HEFT\r\n" +
                               "                        join SYS_DMS_PAGES on SYS_DMS_HEFT.ID = SYS_DMS_PAGES.HEFT_ID\r\n" +
                               "                        join SYS_DMS_DOC on SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID\r\n" +
                               "                        where MAPPEN_ID=? and SYS_DMS_PAGES.POS=1 and SYS_DMS_DOC.ART=0";

                    OdbcCommand cmd = new OdbcCommand(cmdS, odbc);
                    cmd.Parameters.AddWithValue("", sFolderID);
                    try
                    {
                        using (OdbcDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                // Built for the document ID from the row and loaded before
                                // completion; Save is called on the same instance only when
                                // completion reports a change.
                                Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIdxCol = new ExtendedDocIndex.CapIndexCollection(baseContext, r["ID"].ToString(),
                                false,
                                false,
                                false,
                                false,
                                false,
                                true,
                                true,
                                true,
                                false,
                                false,
                                false,
                                false,
                                false,
                                false);
                                capIdxCol.Load();

                                sZiaro = r["ZIELARO"].ToString();

                                // SP and CAP both load the capture-mask field list from the
                                // database; other modules skip the document.
                                List<Feldbeschreibung> localizedFields = null;
                                if (UoM == UniarchModul.SP)
                                {
                                    localizedFields = CAROFieldHelpers.GetFildsDescriptionListSorted(sZiaro, baseContext.ConContext.ConnStrUD, true, CAROFieldHelpers.FieldSelectType.ForCaptureMask);
                                }
                                else if (UoM == UniarchModul.CAP)
                                {
                                    localizedFields = CAROFieldHelpers.GetFildsDescriptionListSorted(sZiaro, baseContext.ConContext.ConnStrUD, true, CAROFieldHelpers.FieldSelectType.ForCaptureMask);
                                }
                                else
                                {
                                    continue;
                                }

                                // An unreadable creation date falls back to the fixed date set
                                // above, which is then passed on as the first-page date for date
                                // defaults.
                                if (!DateTime.TryParse(r["ERSTELLT"].ToString(), out cdate)) cdate = new DateTime(1900, 1, 1);

                                // Documents without a target ARO are skipped.
                                if (string.IsNullOrWhiteSpace(sZiaro))
                                    continue;
                                // Mask config name from SYSPARA, combined below with a data
                                // directory.
                                string maskConfigPath = UAManagement.Helpers.CHelpFunctions.GetValueFromSysPara("SYSTEM_StaticCustomMask", UAManagement.Helpers.CHelpFunctions.SysParaValueType.CHAR_WERT, baseContext.ConContext.ConnStrUD);
                                // Without a mask config, or for OEM SYVALIN, no mask filtering is
                                // applied. The same happens when the configured file does not
                                // exist.
                                if (string.IsNullOrWhiteSpace(maskConfigPath) ||
                                    CHelpFunctions.GetOEM(baseContext.ConContext.ConnStrUD) == OEM_TYPE.SYVALIN)
                                {
                                    if (CompleteIndexWithDefaultValues(sZiaro, cdate, capIdxCol, (int)baseContext.ConContext.Fibu, localizedFields.ToArray(), baseContext.ConContext.ConnStrUD, null)) capIdxCol.Save();
                                }
                                else
                                {
                                    // The sync directory is used when configured and present,
                                    // otherwise DEF_DATA. For example, "mask.xml" with an existing
                                    // DEF_SYNC resolves inside DEF_SYNC.
                                    string fullMaskConfigPath = string.Empty;
                                    if (!string.IsNullOrEmpty(baseContext.Dirs.DEF_SYNC) && Directory.Exists(baseContext.Dirs.DEF_SYNC))
                                        fullMaskConfigPath = Path.Combine(baseContext.Dirs.DEF_SYNC, maskConfigPath);
                                    else fullMaskConfigPath = Path.Combine(baseContext.Dirs.DEF_DATA, maskConfigPath);
                                    if (File.Exists(fullMaskConfigPath))
                                    {
                                        // Only with an existing config file is a mask config
                                        // passed, and completion then filters fields by it only if
                                        // the ApendedFieldsInMask parameter is set.
                                        if (CompleteIndexWithDefaultValues(sZiaro, cdate, capIdxCol, (int)baseContext.ConContext.Fibu, localizedFields.ToArray(), baseContext.ConContext.ConnStrUD, Feld.GetFieldInputMaskConfigData(fullMaskConfigPath))) capIdxCol.Save();
                                    }
                                    else
                                    {
                                        if (CompleteIndexWithDefaultValues(sZiaro, cdate, capIdxCol, (int)baseContext.ConContext.Fibu, localizedFields.ToArray(), baseContext.ConContext.ConnStrUD, null)) capIdxCol.Save();
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Exceptions reach the caller unchanged; documents saved before the
                        // failure stay saved.
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Overload taking fibu, connection string and static custom mask config from the user's
        /// system context; it opens its own connection.
        /// </summary>
        public static bool CompleteIndexWithDefaultValues(string sZielARO, DateTime? firstPageCreateDate, Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex, CUserContext userContext, Feldbeschreibung[] fields)
        {
            return CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate, capIndex, (int)userContext.Data.SystemContext.Data.Fibu, fields, userContext.Data.SystemContext.Data.DBContext.ConnStrUD, userContext.Data.SystemContext.Data.GetStaticCustomMaskConfig());
        }
        #endregion
        /// <summary>
        /// Returns the creation date of the first page (POS=1, ART=0) of document sDocId. It
        /// returns null for an empty id, no row, a database null or a value that does not parse as
        /// a date.
        /// </summary>
        public static DateTime? GetCreateDatumFromFirstDocPage(string sDocId, OdbcConnection con)
        {
            DateTime? erstellt = null;
            if (String.IsNullOrEmpty(sDocId)) return null;
            string cmdstr = @"
select sdd.ERSTELLT from SYS_DMS_DOC sdd 
inner join SYS_DMS_PAGES sdp on (sdd.PAGE_ID= sdp.SYS_ID) 
inner join SYS_DMS_HEFT sdh on (sdh.ID= sdp.HEFT_ID)
where sdh.ID = ? and sdp.POS = 1 and sdd.ART = 0
";
            var cmd = new OdbcCommand(cmdstr, con);
            cmd.Parameters.AddWithValue("", sDocId);
            // Opens the passed connection only if it is not open, and leaves it open afterwards.
            if (con.State != ConnectionState.Open)
                con.Open();
            using (var odr = cmd.ExecuteReader())
            {
                if (odr.Read())
                {
                    DateTime erstZeit;
                    if (!odr.IsDBNull(odr.GetOrdinal("ERSTELLT")) && DateTime.TryParse(odr["ERSTELLT"].ToString(), out erstZeit))
                        erstellt = erstZeit;
                }
            }
            return erstellt;
        }
        //jeder Buchstabe muss in ein Character-Klammer geschlossen werden
        //jede Character-Klammer muss durch eine weitere ergänzt werden, in der man Whitespaces, Punkt, Minus, Großer- oder KLeiner-Zeichen oder den Doppelpunkt enthalten kann
        //Leerzeichen zwischen diesen Klammern werden auch berücksichtigt
        private string BuildSpaceInsensitivSearchStr(string str)
        {
            // Each character c becomes [c] followed by an optional space, one optional character
            // from the second class and another optional space. For example, "12" gives "[1][ ]?[
            // -\\/.><:~]?[ ]?[2][ ]?[ -\\/.><:~]?[ ]?", which also matches "1 - 2" or "1.2". An
            // empty input gives an empty pattern, which matches any text.
            string ret = string.Empty;
            string strToComp = @"[*][ ]?[ -\\/.><:~]?[ ]?";
            foreach (char c in str.ToCharArray())
            {
                ret += strToComp.Replace('*', c);
            }
            return ret; 
        }

        /// <summary>
        /// Prüft ob ein Rechnungsnummernfeld auf jeder Seite des Dokuments gelesen wurde.
        /// Sie muss im Feld Belegfeld 1 stehen.
        /// </summary>
        /// <returns></returns>
        public bool RNrOnEachPage()
        {
            // The number searched for is Belegfeld 1, loaded fresh from the database for this
            // document's Guid rather than taken from an in-memory index.
            Common.UDDocIndex docIndex = new Common.UDDocIndex(_SystemContext);
            docIndex.LoadFromDB(_SystemContext, this.Guid);
            string searchRNr = docIndex.GetIndexField("Belegfeld 1");

            // A per-user temporary directory named from the user abbreviation is created here; it
            // is removed at the end only when every page passed.
            string dirNameToSave = _UserContext.Data.DEF_TMP + "\\" + _UserContext.Data.StrKuerzel + "RNR_CHCK";
            if (!Directory.Exists(dirNameToSave))
            {
                Directory.CreateDirectory(dirNameToSave);
            }

            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // Pages are checked in order, and the method returns false at the first page whose
                // text lacks the number. Pages without an OCR text file or with empty text are not
                // checked and do not fail.
                foreach (CPage page in this.ItemCollection)
                {
                    string pageText = string.Empty;
                    if (page.FullTextFile == null)
                    {
                        // OCR creation failures are ignored; such a page then has no text file and
                        // is skipped.
                        try
                        {
                            page.CreateOCRText(_UserContext.Data.StrKuerzel, con, 0,false);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (page.FullTextFile != null)
                    {
                        UA_BYTEFILE ua = page.FullTextFile.GetFile();
                        // Text bytes are decoded with the system default code page.
                        pageText = Encoding.Default.GetString(ua.FileBytes);
                        if (!string.IsNullOrEmpty(pageText))
                        {
                            // Text from the marker onward is cut off when the marker appears after
                            // the start; a marker at position 0 leaves the text whole.
                            int sp = pageText.IndexOf(":::::~~~~~S2D~~~~~:::::");
                            if (sp > 0)
                            {
                                pageText = pageText.Substring(0, sp);
                            }
                        }
                        if (pageText.Length > 0)
                        {
                            // Matched anywhere in the page text, so spaces and one extra character
                            // between the digits are tolerated.
                            if (!Regex.IsMatch(pageText, BuildSpaceInsensitivSearchStr(searchRNr)))
                                return false;
                        }
                    }
                }
            }

            // Non-recursive delete, which throws on a non-empty directory; any error is ignored.
            if (Directory.Exists(dirNameToSave))
            {
                try
                {
                    Directory.Delete(dirNameToSave);
                }
                catch
                {
                }
            }

            return true;
        }

        /// <summary>
        /// Duplicate check from this document's database index. The document number comes from
        /// BELEGFELD2 under DATEV_FIBU and from BELEGFELD1 otherwise, and is checked together with
        /// the document date and gross amount.
        /// </summary>
        public DoublettenChecker.CheckDoubletteResult Check4Dublette()
        {
            Common.UDDocIndex docIndex = new Common.UDDocIndex(_SystemContext);
            docIndex.LoadFromDB(_SystemContext, this.Guid);

            string blnr = _SystemContext.Data.Fibu == FIBU.DATEV_FIBU ? docIndex.Sys_bu_MainRow.BELEGFELD2 : docIndex.Sys_bu_MainRow.BELEGFELD1;
            return DoublettenChecker.CheckDoublette(blnr, docIndex.Sys_bu_MainRow.BELEGDATUM,
                       docIndex.Sys_bu_MainRow.BRUTTO,
                       _UserContext,
                       false,
                       _SystemContext.Data.Fibu);
        }

        /// <summary>
        /// Returns false without work when there are no pages or the document is locked, and true
        /// otherwise, whatever the extraction found.
        /// </summary>
        public bool Zusatzfelderregeln(Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection udDocIdx, OdbcConnection conn, DirectoryInfo OcrDir, long nKrediNr = -1)
        {
            if (ItemCollection.Count == 0 || this.GesperrtStatus == EditingState.LOCKED)
                return false;

            CAnalyse analyser = new CAnalyse(_SystemContext, _UserContext, _MandantContext);

            string iniFileName = udDocIdx.DocIndex.GetIndexField("INIDATEI");

            // An INIDATEI of 17 or 18 characters starting with "ausgangsrechnung" (16 characters,
            // any case) selects an outgoing-invoice form whose number follows. For example,
            // "Ausgangsrechnung3" gives 3 and "Ausgangsrechnung12" gives 12. A failed parse gives
            // 0, not 1, because TryParse zeroes its out argument.
            if (!string.IsNullOrEmpty(iniFileName) &&
                (iniFileName.Length == 17 || iniFileName.Length == 18) &&
                udDocIdx.DocIndex.GetIndexField("INIDATEI").ToLower().StartsWith("ausgangsrechnung"))
            {
                int iFormularNr = 1;
                if (iniFileName.Length == 17)
                    int.TryParse(iniFileName.Substring(16, 1), out iFormularNr);
                else if (iniFileName.Length == 18)
                    int.TryParse(iniFileName.Substring(16, 2), out iFormularNr);
                analyser.ExtractZusatzfelderData(conn, iFormularNr, udDocIdx,
                    ItemCollection.Cast<Dralalio.UACommonUD.CPage>().ToArray(), OcrDir,
                    _MandantContext.Data.MandantNr,
                    _MandantContext.Data.Kanzlei,
                    _MandantContext.Data.GlbBetriebNr);
            }
            else if (nKrediNr >= 0)
            {
                // A creditor number of 0 or more selects the creditor-specific extraction; the
                // default -1 uses the general one.
                analyser.ExtractZusatzfelderData(conn, udDocIdx,
                    ItemCollection.Cast<Dralalio.UACommonUD.CPage>().ToArray(), OcrDir,
                    _MandantContext.Data.MandantNr,
                    _MandantContext.Data.Kanzlei,
                    _MandantContext.Data.GlbBetriebNr,
                    nKrediNr);
            }
            else
            {
                analyser.ExtractZusatzfelderData(conn, udDocIdx,
                    ItemCollection.Cast<Dralalio.UACommonUD.CPage>().ToArray(), OcrDir,
                    _MandantContext.Data.MandantNr,
                    _MandantContext.Data.Kanzlei,
                    _MandantContext.Data.GlbBetriebNr);
            }
            return true;
        }

        /// <summary>
        /// Turns split rules matched on each page's OCR text into split booking rows. It loads the
        /// outgoing-invoice mask (form number taken from INIDATEI as in Zusatzfelderregeln) or the
        /// creditor mask, then the mask's rules of type 24. Any load failure returns false before
        /// the split rows are touched.
        /// </summary>
        public bool Aufteilungsregeln(long nKrediNr, Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection udDocIdx, OdbcConnection conn, DirectoryInfo OcrDir)
        {
            if (ItemCollection.Count == 0 || this.GesperrtStatus == EditingState.LOCKED)
                return false;


            if (conn.State != ConnectionState.Open) conn.Open();

            Mask mask = null;

            string iniFileName = udDocIdx.DocIndex.GetIndexField("INIDATEI");

            if (!string.IsNullOrEmpty(iniFileName) &&
                (iniFileName.Length == 17 || iniFileName.Length == 18) &&
                udDocIdx.DocIndex.GetIndexField("INIDATEI").ToLower().StartsWith("ausgangsrechnung"))
            {
                int iFormularNr = 1;
                if (iniFileName.Length == 17)
                    int.TryParse(iniFileName.Substring(16, 1), out iFormularNr);
                else if (iniFileName.Length == 18)
                    int.TryParse(iniFileName.Substring(16, 2), out iFormularNr);
                Mask.OperationResult mp = Mask.LoadMaskOutgoingInvoiceRechnungen(conn,
                    _MandantContext.Data.MandantNr,
                    _MandantContext.Data.Kanzlei,
                    _MandantContext.Data.GlbBetriebNr,
                    _SystemContext.Data.Fibu, UserContext.Data.StrKuerzel,
                    iFormularNr, false, out mask);

                if (mp != Mask.OperationResult.Ok)
                    return false;
            }
            else
            {
                Mask.OperationResult mp = Mask.LoadKreditorMaskRechnungen(conn, UserContext.Data.StrKuerzel,
                                                    _MandantContext.Data.MandantNr,
                                                    _MandantContext.Data.Kanzlei,
                                                    nKrediNr,
                                                    _MandantContext.Data.GlbBetriebNr,
                                                    _SystemContext.Data.Fibu, false, out mask);

                if (mp != Mask.OperationResult.Ok)
                    return false;
            }
            if (!mask.LoadRulesFromDB(conn, 24)) return false;

            try
            {
                // Existing split rows are cleared before matching, so a later return of false
                // leaves the index holding only the rows added so far, possibly none.
                udDocIdx.FibuSplitIndex.ClearRows();
            }
            catch
            {
                return false;
            }

            RuleProcessingOCR rulePro = new RuleProcessingOCR(_SystemContext.Data.DirectoryContext.DEF_ROOT);//zuerst die ocr datenerzeugen für die seiten
            foreach (CPage page in this.ItemCollection)
            {
                string pageText = string.Empty;
                string ocrPageText = string.Empty;
                if (page.FullTextFile == null)
                {
                    try
                    {
                        page.CreateOCRText(UserContext.Data.StrKuerzel, conn, 0, false);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (page.FullTextFile != null)
                {
                    // The page's OCR text is copied to OcrDir as SYS_ID plus ".txt" unless that
                    // file exists, since the rule matcher is given this file path.
                    ocrPageText = Path.Combine(OcrDir.FullName, page.FullTextFile.Data.SYS_ID + ".txt");
                    if (!File.Exists(ocrPageText))
                    {
                        UA_BYTEFILE ua = page.FullTextFile.GetFile();
                        File.WriteAllBytes(ocrPageText, ua.FileBytes);
                    }
                }
                // A page that still has no OCR text file ends the whole run with false; an empty
                // path also fails File.Exists.
                if (!File.Exists(ocrPageText)) return false;

                List<RuleMatchResult> rmrList = rulePro.MatchRuleTypeToPage(24, mask, false, new OCRPageRuleInfo(ocrPageText));
                // Split numbers restart at 0 on every page and count only the rows actually added.
                int i = 0;

                if (rmrList != null)
                {
                    foreach (var mp in rmrList)
                    {
                        string buText = mp.Text;
                        RuleDataSplit ruleSplitData = (RuleDataSplit)mask.GetRule(mp.RuleID);

                        double fBetragBrutto = 0;
                        double fBetragNetto = 0;
                        double fBetragMwSt = 0;
                        double mwInPercent = 0.0;

                        // Sign factor: -1 for account type K, else 1. SYS_GUT "1" flips it, and
                        // G_I_N "1" then flips it back; for example, K with SYS_GUT 1 and G_I_N 0
                        // gives +1.
                        double minus = -1;
                        if (udDocIdx.DocIndex.GetIndexField("SYS_KTO_ART") == "K")
                        {
                            minus = -1;
                        }
                        else
                        {
                            minus = 1;
                        }
                        if (udDocIdx.DocIndex.GetIndexField("SYS_GUT") == "1")
                        {
                            minus *= -1;
                            if (udDocIdx.DocIndex.GetIndexField("G_I_N") == "1")
                            {
                                minus *= -1;
                            }
                        }
                        switch (ruleSplitData.BetragTyp)
                        {
                            case BetragTyp.NONE:
                                break;
                            case BetragTyp.BRUTTO:
                                // Net is gross / (1 + MW/100), rounded half away from zero to
                                // cents: the 0.5 offset takes the product's sign and the int cast
                                // truncates toward zero. For example, 10 at MW 19 with factor 1
                                // gives 840.34+0.5, truncated to 840, so net 8.40 and tax 1.60;
                                // factor -1 gives -8.40 and -1.60.
                                if (double.TryParse(mp.Text, out fBetragBrutto))
                                {
                                    double sign = Math.Sign(fBetragBrutto);
                                    fBetragBrutto *= minus;
                                    mwInPercent = 1 + ruleSplitData.MW / 100.0;
                                    fBetragNetto = fBetragBrutto / mwInPercent;
                                    fBetragNetto = ((int)((fBetragNetto * 100) + (0.5 * minus * sign))) / 100.0;

                                    // Formatting to two decimals and parsing back keeps the
                                    // rounded value; a parse failure sets net to 0.
                                    string str = fBetragNetto.ToString("F02", _SystemContext.Data.CurrentCultureInfo);
                                    if (!double.TryParse(str, out fBetragNetto))
                                    {
                                        fBetragNetto = 0.0;
                                    }

                                    fBetragMwSt = fBetragBrutto - fBetragNetto;
                                }
                                break;
                            case BetragTyp.NETTO:
                                // Gross is net × (1 + MW/100) with the same rounding; for example,
                                // 100 at MW 19 gives gross 119.00 and tax 19.00.
                                if (double.TryParse(mp.Text, out fBetragNetto))
                                {
                                    double sign = Math.Sign(fBetragNetto);

                                    fBetragNetto *= minus;
                                    mwInPercent = 1 + ruleSplitData.MW / 100.0;
                                    fBetragBrutto = fBetragNetto * mwInPercent;
                                    fBetragBrutto = ((int)((fBetragBrutto * 100) + (0.5 * minus * sign))) / 100.0;
                                    string str = fBetragBrutto.ToString("F02", _ci);
                                    if (!double.TryParse(str, out fBetragBrutto))
                                    {
                                        fBetragBrutto = 0.0;
                                    }
                                    fBetragMwSt = fBetragBrutto - fBetragNetto;
                                }
                                break;
                            case BetragTyp.STEUER:
                                // Tax-only matches set net and gross to 0, and NONE or unparsable
                                // text also leaves gross at 0, so none of these adds a row through
                                // the gross check below.
                                if (double.TryParse(mp.Text, out fBetragMwSt))
                                {
                                    fBetragNetto = 0.0;
                                    fBetragBrutto = 0.0;
                                }
                                break;
                        }

                        string gKontoDesc = string.Empty;
                        // A description is fetched only for a G-Konto above 0. The sub-account
                        // number is passed only when UKNR is in use and above -1, otherwise -1.
                        if (SystemContext.Data.UKNR_InUse)
                        {
                            if (ruleSplitData.GKonto > 0)
                            {
                                if (ruleSplitData.UKNR > -1)
                                    gKontoDesc = CKonten.GetSachkontoDescription(this.MandantContext.Data, ruleSplitData.GKonto, ruleSplitData.UKNR);
                                else
                                    gKontoDesc = CKonten.GetSachkontoDescription(this.MandantContext.Data, ruleSplitData.GKonto, -1);
                            }
                        }
                        else
                        {
                            if (ruleSplitData.GKonto > 0)
                            {
                                gKontoDesc = CKonten.GetSachkontoDescription(this.MandantContext.Data, ruleSplitData.GKonto, -1);
                            }
                        }
                        try
                        {
                            // Rows are added only for a gross amount whose magnitude exceeds half
                            // a cent.
                            if (Math.Abs(fBetragBrutto) > 0.005)
                            {
                                SplitInfo newSplitInfo = new SplitInfo();
                                // BU code as two digits (for example, 9 becomes "09"); -1 leaves
                                // it empty.
                                newSplitInfo.SL_BU = ruleSplitData.BU > -1 ? ruleSplitData.BU.ToString("00") : "";
                                newSplitInfo.GKONTO = ruleSplitData.GKonto;
                                newSplitInfo.BUTEXT = ruleSplitData.Text;
                                newSplitInfo.KOST1 = ruleSplitData.Kost1;
                                if (!string.IsNullOrEmpty(ruleSplitData.Kost1)) newSplitInfo.KOST_1_BEZ_ = CKostenStelle.GetBeschreibung(MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei, (int)SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr, 1, ruleSplitData.Kost1, conn);
                                newSplitInfo.KOST2 = ruleSplitData.Kost2;
                                if (!string.IsNullOrEmpty(ruleSplitData.Kost2)) newSplitInfo.KOST_2_BEZ_ = CKostenStelle.GetBeschreibung(MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei, (int)SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr, 2, ruleSplitData.Kost2, conn);
                                newSplitInfo.ERSTELLT = DateTime.Now;
                                // AUTO keeps the computed signs. SOLL forces both amounts positive
                                // and any other type forces them negative; for example, gross -119
                                // with SOLL becomes 119.
                                if (ruleSplitData.BuchungsArt == BuchungsArt.AUTO)
                                {
                                    newSplitInfo.BRUTTO = fBetragBrutto;
                                    newSplitInfo.NETTO = fBetragNetto;
                                }
                                else
                                {
                                    double vorz = ruleSplitData.BuchungsArt == BuchungsArt.SOLL ? 1 : -1;
                                    newSplitInfo.BRUTTO = Math.Abs(fBetragBrutto) * vorz;
                                    newSplitInfo.NETTO = Math.Abs(fBetragNetto) * vorz;
                                }
                                newSplitInfo.MWST = ruleSplitData.MW;
                                newSplitInfo.SPLITNR = i;
                                newSplitInfo.UKNR = ruleSplitData.UKNR;
                                
                                newSplitInfo.GKONTO_BEZ_ = gKontoDesc;
                                // Each row gets a new GUID written as 32 hex digits without
                                // hyphens.
                                newSplitInfo.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N");

                                udDocIdx.FibuSplitIndex.AddRow(newSplitInfo);
                                i++;
                            }
                        }
                        catch
                        {
                            // Any failure while building or adding a row ends with false; rows
                            // added before it stay in the index.
                            return false;
                        }
                    }
                    // Once a page added rows, the main counter account is set to "0" through the
                    // mapped column name and through the fibu-specific field (Gegenkonto for
                    // DATEV_FIBU, G-Konto otherwise), and its description is cleared.
                    if (i > 0)
                    {
                        udDocIdx.DocIndex.SetIndexField(_SystemContext.Data.DicDBColIndexZuordnungMain["GKONTO"], "0");
                        if (_SystemContext.Data.Fibu == FIBU.DATEV_FIBU)
                            udDocIdx.DocIndex.SetIndexField("Gegenkonto", "0");
                        else
                            udDocIdx.DocIndex.SetIndexField("G-Konto", "0");

                        udDocIdx.DocIndex.SetIndexField(_SystemContext.Data.DicDBColIndexZuordnungMain["GKONTO_BEZ_"], "");
                    }
                }
            }
            // True once every page had OCR text and no row failed, even when no rule matched.
            return true;
        }
	}
}
