using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

using Dralalio.Common;
using UAManagement;
using UAManagement.Archiv.AROFieldFunction;
using UAWebCommon.Helpers;
using UAWebCommon.IndexAccess;
using UAManagement.FENSAREX;
using Dralalio.WebCommon;
using UAWebCommon;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using UAManagement.Capture;
using UAManagement.Fibu;
using UAManagement.Archiv;
using UAManagement.Wawi;
using Dralalio.ApproveService;
using Dralalio;
using UAWebCaptureService.Models;
using UAManagement.Helpers;
using UAWebCommon.Models;
using System.Data.Odbc;
using System.Globalization;
using Dralalio.Context;
using System.Data;

namespace UAWebCaptureService.Controller
{
    /// <summary>
    /// Every action is routed under api/cap/CapIndex and needs the "members" role. The actions that
    /// read or write one document's index also call Authorize on the capture index access for that
    /// id, with the OAuth secret, and answer 401 with no challenge headers when it refuses.
    /// </summary>
    [RoutePrefix("api/cap/CapIndex")]
    [Authorize(Roles = "members")]
    public class CapIndexController : ApiController
    {
        /// <summary>
        /// Returns the column layout of the split grid. Columns are built from the Fibu-specific
        /// split mask and then hidden, relabelled or revealed from the static custom mask file. The
        /// keys used here ("GKONTO", "NETTOVIEW", "SL_BU", ...) match the property names that
        /// CalculateSplitEntry fills on SplitInfoExt, so a client can bind rows to these columns by
        /// key.
        /// </summary>
        [HttpGet]
        [Route("GetSplitColumnDefinition")]
        public DynamicColumnDefinition[] GetSplitColumnDefinition()
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();

            List<DynamicColumnDefinition> columnsDefinitions = new List<DynamicColumnDefinition>();
            string sFibuMaskName = "";



            // A single connection serves the system flag lookup and the mask load. The custom mask
            // step further down runs after this connection has been closed.
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();

                // When MBS_Flag is set, the only effect in this method is the header of the
                // BELEGFELD2 column, which becomes "Sendungsnummer" instead of "Beleg 2". The flag
                // defaults to false.
                bool MBSFlag = Dralalio.Context.CSystemContextData.GetSystemBooleanProperty("MBS_Flag", con, false);

                // Each supported Fibu type has its own split mask name. Any other Fibu leaves the
                // name empty and reaches the NotImplementedException below.
                switch (settings.BaseSystemContext.ConContext.Fibu)
                {
                    case FIBU.DATEV:
                        sFibuMaskName = "DatevSplit";
                        break;
                    case FIBU.IS:
                        sFibuMaskName = "DorrinexSplit";
                        break;
                    case FIBU.CUSTOM1:
                        sFibuMaskName = "WACSplit";
                        break;
                }

                if (string.IsNullOrWhiteSpace(sFibuMaskName))
                {
                    throw new NotImplementedException();
                }

                ErfMaskeInfo mask;
                // Loads the named capture mask into mask. The field array is then sorted by mask
                // position, so the columns follow the on-screen order of the mask.
                ErfMaske.GetByName(sFibuMaskName, con, out mask, true, 1);

                // Default width for most columns. S/H and SL columns use the narrower 90px
                // instead.
                string sWidth = "120px";
                mask.Felder = Feld.OrderByMaskPosition(mask.Felder);

                // If the mask has no fields, nothing is added here, not even the GUID, ERSTELLT,
                // KUERZEL or SYS columns. The custom mask step then works on an empty list and the
                // method returns an empty array.
                if (mask.Felder.Length > 0)
                {
                    // The first column is a hidden row identifier. Its key must match the
                    // BU_SLPIT_GUID property that CalculateSplitEntry fills with a fresh GUID,
                    // including that spelling.
                    var GuidColumn = new DynamicColumnDefinition();
                    GuidColumn.header = "BU_SLPIT_GUID";
                    GuidColumn.hidden = true;
                    GuidColumn.key = "BU_SLPIT_GUID";
                    GuidColumn.width = "200px";

                    columnsDefinitions.Add(GuidColumn);

                    for (int i = 0; i < mask.Felder.Length; i++)
                    {
                        var field = mask.Felder[i];

                        var dynCol = new DynamicColumnDefinition();
                        dynCol.dataType = "string";

                        // The archive index key wins over the field name when it is set and
                        // differs. Most case branches below overwrite the key with a fixed value,
                        // so this only lasts for the default branch.
                        if (!string.IsNullOrWhiteSpace(field.ArcIdxKey) && field.ArcIdxKey != field.Name)
                        {
                            dynCol.key = field.ArcIdxKey;
                        }
                        else
                        {
                            dynCol.key = field.Name;
                        }

                        // The column kinds are chosen by EXT_ART, not by the field name. Kinds
                        // with an empty case add no column.
                        switch ((ErfassungsMaskType)field.EXT_ART)
                        {
                            case ErfassungsMaskType.DOKUMENTART:
                                break;
                            case ErfassungsMaskType.HEIB:
                                break;
                            case ErfassungsMaskType.STANDARBEIT:
                                break;
                            case ErfassungsMaskType.ORIGINAL:
                                break;
                            case ErfassungsMaskType.LOCKED:
                                break;
                            case ErfassungsMaskType.REJECTED:
                                break;
                            case ErfassungsMaskType.NUMBER:
                                break;
                            // One counter-account field expands into three visible columns: the
                            // account ("GKONTO"), its description ("GKONTO_BEZ_") and the
                            // sub-account number ("UKNR").
                            case ErfassungsMaskType.DATEVGKONTO:
                                dynCol.header = "GKONTO";
                                dynCol.hidden = false;
                                dynCol.key = "GKONTO";
                                dynCol.width = sWidth;
                                dynCol.dataType = "string";
                                columnsDefinitions.Add(dynCol);

                                var dynCol3 = new DynamicColumnDefinition();
                                dynCol3.header = "GKONTO BEZ";
                                dynCol3.hidden = false;
                                dynCol3.key = "GKONTO_BEZ_";
                                dynCol3.dataType = "string";
                                dynCol3.width = sWidth;
                                columnsDefinitions.Add(dynCol3);

                                var dynCol4 = new DynamicColumnDefinition();
                                dynCol4.header = "UKNR";
                                dynCol4.hidden = false;
                                dynCol4.key = "UKNR";
                                dynCol4.dataType = "string";
                                dynCol4.width = sWidth;
                                columnsDefinitions.Add(dynCol4);
                                break;
                            // The amount field expands into five columns. The hidden NETTO and
                            // BRUTTO carry the signed values, the visible BRUTTOVIEW and NETTOVIEW
                            // the unsigned ones, and SH holds "S" or "H". For a credit entry of
                            // 119 gross at 19 %, CalculateSplitEntry stores BRUTTO -119 and NETTO
                            // -100, while the views show 119 and 100.
                            case ErfassungsMaskType.SUM:
                                dynCol.header = "Netto";
                                dynCol.hidden = true;
                                dynCol.key = "NETTO";
                                dynCol.width = sWidth;
                                dynCol.dataType = "number";
                                columnsDefinitions.Add(dynCol);

                                var dynCol8 = new DynamicColumnDefinition();
                                dynCol8.header = "Brutto";
                                dynCol8.hidden = true;
                                dynCol8.key = "BRUTTO";
                                dynCol8.width = sWidth;
                                dynCol8.dataType = "number";
                                columnsDefinitions.Add(dynCol8);

                                var dynCol7 = new DynamicColumnDefinition();
                                dynCol7.header = "Brutto";
                                dynCol7.hidden = false;
                                dynCol7.key = "BRUTTOVIEW";
                                dynCol7.dataType = "number";
                                dynCol7.width = sWidth;
                                columnsDefinitions.Add(dynCol7);

                                var dynCol6 = new DynamicColumnDefinition();
                                dynCol6.header = "Netto";
                                dynCol6.hidden = false;
                                dynCol6.key = "NETTOVIEW";
                                dynCol6.dataType = "number";
                                dynCol6.width = sWidth;
                                columnsDefinitions.Add(dynCol6);


                                var dynCol5 = new DynamicColumnDefinition();
                                dynCol5.header = "S/H";
                                dynCol5.hidden = false;
                                dynCol5.key = "SH";
                                dynCol5.width = "90px";
                                dynCol5.dataType = "string";
                                columnsDefinitions.Add(dynCol5);

                                break;
                            // Cost centre 1 expands into its number column and a description
                            // column keyed "KOST_1_BEZ_". This matches the KOST1 and KOST_1_BEZ_
                            // properties filled per split.
                            case ErfassungsMaskType.DATEVKOST1:
                                dynCol.header = "Kost 1";
                                dynCol.hidden = false;
                                dynCol.key = "KOST1";
                                dynCol.width = sWidth;
                                dynCol.dataType = "string";
                                columnsDefinitions.Add(dynCol);

                                var dynCol9 = new DynamicColumnDefinition();
                                dynCol9.header = "Kost 1 Bez.";
                                dynCol9.hidden = false;
                                dynCol9.key = "KOST_1_BEZ_";
                                dynCol9.width = sWidth;
                                dynCol9.dataType = "string";
                                columnsDefinitions.Add(dynCol9);
                                break;
                            case ErfassungsMaskType.DATEVKOST2:
                                dynCol.header = "Kost 2";
                                dynCol.hidden = false;
                                dynCol.key = "KOST2";
                                dynCol.width = sWidth;
                                dynCol.dataType = "string";
                                columnsDefinitions.Add(dynCol);

                                var dynCol10 = new DynamicColumnDefinition();
                                dynCol10.header = "Kost 2 Bez.";
                                dynCol10.hidden = false;
                                dynCol10.key = "KOST_2_BEZ_";
                                dynCol10.dataType = "string";
                                dynCol10.width = sWidth;
                                columnsDefinitions.Add(dynCol10);
                                break;
                            // Three different mask kinds all map to the same SL_BU column. If a
                            // mask contained more than one of them, the list would hold several
                            // columns with that key, and the custom mask lookup below would only
                            // touch the first.
                            case ErfassungsMaskType.DATEVBU:
                            case ErfassungsMaskType.DATESVBU:
                            case ErfassungsMaskType.DATESVBUM7:
                                dynCol.header = "SL";
                                dynCol.hidden = false;
                                dynCol.key = "SL_BU";
                                dynCol.width = "90px";
                                dynCol.dataType = "string";
                                columnsDefinitions.Add(dynCol);
                                break;
                            case ErfassungsMaskType.DATEVBUTEXT:
                                dynCol.header = "Text";
                                dynCol.hidden = false;
                                dynCol.key = "BUTEXT";
                                dynCol.width = sWidth;
                                dynCol.dataType = "string";
                                columnsDefinitions.Add(dynCol);
                                break;
                            // The key stays BELEGFELD2 either way. Only the visible header depends
                            // on the MBS flag.
                            case ErfassungsMaskType.DATEVBELEGFELD2:
                                if (MBSFlag)
                                {
                                    dynCol.header = "Sendungsnummer";
                                }
                                else
                                {
                                    dynCol.header = "Beleg 2";
                                }
                                
                                dynCol.hidden = false;
                                dynCol.key = "BELEGFELD2";
                                dynCol.width = sWidth;
                                dynCol.dataType = "string";
                                columnsDefinitions.Add(dynCol);
                                break;
                            case ErfassungsMaskType.DATEVKOSTMENGE:
                                dynCol.header = "Kostmenge";
                                dynCol.hidden = false;
                                dynCol.key = "KOSTMENGE";
                                dynCol.dataType = "string";
                                dynCol.width = sWidth;
                                columnsDefinitions.Add(dynCol);
                                break;
                            // Fields of any other kind are only logged and get a header and width.
                            // The column object is not added to the list, so such fields do not
                            // show up in the split grid.
                            default:
                                System.Console.WriteLine("GetSplitColumnDefinition (default): " + field.Name);
                                dynCol.header = field.Name;
                                dynCol.width = sWidth;
                                dynCol.dataType = "string";
                                break;
                        }

                    }

                    //CDAT AND KUERZEL
                    var CDATColumn = new DynamicColumnDefinition();
                    CDATColumn.header = "Erstellt";
                    CDATColumn.hidden = false;
                    CDATColumn.key = "ERSTELLT";
                    CDATColumn.dataType = "date";
                    CDATColumn.width = sWidth;
                    columnsDefinitions.Add(CDATColumn);

                    var KUERZELColumn = new DynamicColumnDefinition();
                    KUERZELColumn.header = "Kuerzel";
                    KUERZELColumn.hidden = false;
                    KUERZELColumn.key = "KUERZEL";
                    KUERZELColumn.dataType = "string";
                    KUERZELColumn.width = sWidth;
                    columnsDefinitions.Add(KUERZELColumn);

                    // Appends ten hidden string columns and five hidden date columns. They only
                    // become visible through matching " Splitt" entries in the custom mask.
                    var STRINGColumns = GetSYS_STRING_Columns();
                    columnsDefinitions.AddRange(STRINGColumns);

                    var DATEColumns = GetSYS_DATUM_Columns();
                    columnsDefinitions.AddRange(DATEColumns);
                }

            }

            // Reads the file name of the static custom mask from the system context table. An
            // empty or blank value skips the whole relabelling step and returns the columns as
            // built above.
            var Sys_String_CF_Mask = SystemContextVarHelper.GetCHAR_WERTFromKey("StaticCustomMask", settings.BaseSystemContext.ConContext.ConnStrUD);

            if(!string.IsNullOrWhiteSpace(Sys_String_CF_Mask))
            {
                FieldInputMaskConfig ML = null;
                // The mask file is looked up in the DEF_SYNC directory when that setting is
                // non-empty and the directory exists, and otherwise in DEF_DATA. If no file exists
                // at the combined path, the columns stay exactly as built.
                var MaskPath = "";
                //check for maskFolder exists
                if (!string.IsNullOrEmpty(settings.BaseSystemContext.Dirs.DEF_SYNC) && Directory.Exists(settings.BaseSystemContext.Dirs.DEF_SYNC))
                {
                    MaskPath = Path.Combine(settings.BaseSystemContext.Dirs.DEF_SYNC, Sys_String_CF_Mask);
                }
                else
                {
                    MaskPath = Path.Combine(settings.BaseSystemContext.Dirs.DEF_DATA, Sys_String_CF_Mask);
                }

                if (File.Exists(MaskPath))
                {
                    ML = Feld.GetFieldInputMaskConfigData(MaskPath);

                    // Setze alle KeyNames auf hidden
                    foreach (var cDef in columnsDefinitions)
                    {
                        // Once a custom mask file exists, every column starts hidden. Only entries
                        // found in the custom mask reveal a column again, so a column the custom
                        // mask does not mention stays hidden even if the split mask had it
                        // visible.
                        cDef.hidden = true;
                    }

                    // Only entries whose name ends in " Splitt" count, in TabIndex order. The
                    // suffix is removed and the rest upper-cased, so "Kost 1 Splitt" becomes "KOST
                    // 1" for the switch. The `continue` statements inside the switch skip to the
                    // next entry.
                    foreach (var item in ML.Fields.Where(c => c.Name.EndsWith(" Splitt")).OrderBy(c => c.TabIndex).ToArray())
                    {
                        System.Console.WriteLine("item.Name : " + item.Name);
                        var itemName = item.Name.Replace(" Splitt", "").ToUpper();
                        DynamicColumnDefinition col = null;

                        switch (itemName.ToUpper())
                        {
                            // Currency entries are ignored, and no column is touched for them.
                            case "WÄHRUNG":
                                continue;
                            // The amount entry drives two columns. BRUTTOVIEW takes its label and
                            // visibility, and SH copies the same visibility. If BRUTTOVIEW is
                            // missing the SH column is left alone, and if SH is missing the
                            // BRUTTOVIEW change has already been applied.
                            case "UMSATZ":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "BRUTTOVIEW").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;

                                var colSh = columnsDefinitions.Where(c => c.key.ToUpper() == "SH").FirstOrDefault();
                                if (colSh == null)
                                {
                                    continue;
                                }
                                colSh.hidden = !item.Visible;
                                break;

                            // An SH entry only relabels the column. Its visibility is controlled
                            // by the UMSATZ entry above.
                            case "SH":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                break;

                            // The entries from here on map a custom mask name to a column key and
                            // copy Label as header and the inverse of Visible as hidden. Examples
                            // are "BU" to SL_BU, "GEGENKONTO" to GKONTO and "KOST WERT" to
                            // KOSTMENGE. When no column with that key was built above, the lookup
                            // returns null and the entry is skipped.
                            case "BU":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "SL_BU").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "GEGENKONTO":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "GKONTO").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "BELEGFELD 1":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "BELEGFELD1").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "KOST 1":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "KOST1").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "KOST 2":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "KOST2").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "KOST WERT":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "KOSTMENGE").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "BELEGFELD 2":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "BELEGFELD2").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            // MWST and UKNR use the stripped entry name directly as the key, so
                            // they only match columns whose key is exactly that text.
                            case "MWST":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "NETTO":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == "NETTOVIEW").FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            case "UKNR":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            //-- String 01 .. 10 ---//
                            case "SYS_STRING_01":
                            case "SYS_STRING_02":
                            case "SYS_STRING_03":
                            case "SYS_STRING_04":
                            case "SYS_STRING_05":
                            case "SYS_STRING_06":
                            case "SYS_STRING_07":
                            case "SYS_STRING_08":
                            case "SYS_STRING_09":
                            case "SYS_STRING_10":
                                // The names of the ten string and five date entries equal the keys
                                // made by GetSYS_STRING_Columns and GetSYS_DATUM_Columns, so the
                                // stripped name is used as the lookup key.
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            //-- Datum 01 ... 05 ---//
                            case "SYS_DATUM_01":
                            case "SYS_DATUM_02":
                            case "SYS_DATUM_03":
                            case "SYS_DATUM_04":
                            case "SYS_DATUM_05":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            //-- KUERZEL & CDAT --//
                            case "ERSTELLT":
                                // The creation date and user code columns added after the mask
                                // fields can be relabelled and shown or hidden like any mask
                                // column.
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col == null)
                                {
                                    continue;
                                }
                                col.header = item.Label;
                                col.hidden = !item.Visible;
                                break;
                            // Same effect as the other cases: a missing KUERZEL column simply
                            // leaves nothing to change.
                            case "KUERZEL":
                                col = columnsDefinitions.Where(c => c.key.ToUpper() == itemName).FirstOrDefault();
                                if (col != null)
                                {
                                    col.header = item.Label;
                                    col.hidden = !item.Visible;
                                }
                                break;

                        }

                    }
                }
            }

            // Writes every column's header, key, data type and hidden flag to the console before
            // returning.
            System.Console.WriteLine("===================================================================");
            foreach (var tmpCol in columnsDefinitions)
            {
                System.Console.WriteLine("");
                System.Console.WriteLine("Header: " + tmpCol.header);
                System.Console.WriteLine("Key: " + tmpCol.key);
                System.Console.WriteLine("Datatype: " + tmpCol.dataType);
                System.Console.WriteLine("Visible: " + tmpCol.hidden.ToString());
            }
            System.Console.WriteLine("===================================================================");

            // The order is the GUID column, then the mask columns in mask position, then ERSTELLT,
            // KUERZEL, the string columns and the date columns. Custom mask TabIndex changes
            // labels and visibility only, not this order.
            return columnsDefinitions.ToArray();

        }



        /// <summary>
        /// Erzeugt die hinterlegten String SYS-Felder 01..10
        /// </summary>
        /// <returns></returns>
        private DynamicColumnDefinition[] GetSYS_STRING_Columns()
        {
            // Builds ten hidden string columns, SYS_STRING_01 to SYS_STRING_10, whose header
            // equals the key until a custom mask entry relabels them.
            var Columns = new List<DynamicColumnDefinition>();

            string width = "120px";

            for (int i = 1; i <= 10; i++)
            {

                DynamicColumnDefinition Column = new DynamicColumnDefinition();
                // The "00" format pads single digits, so i = 7 gives "SYS_STRING_07". This matches
                // the case labels in GetSplitColumnDefinition and the SYS_STRING_xx properties set
                // in CalculateSplitEntry.
                Column.header = "SYS_STRING_" + i.ToString("00");
                Column.hidden = true;
                Column.key = "SYS_STRING_" + i.ToString("00");
                Column.dataType = "string";
                Column.width = width;

                Columns.Add(Column);
            }

            return Columns.ToArray();
        }

        /// <summary>
        /// Erzeugt die hinterlegten Datum SYS-Felder 01...05
        /// </summary>
        /// <returns></returns>
        private DynamicColumnDefinition[] GetSYS_DATUM_Columns()
        {
            // Same pattern as the string columns, but five columns typed "date", keyed
            // SYS_DATUM_01 to SYS_DATUM_05.
            var Columns = new List<DynamicColumnDefinition>();

            string width = "120px";

            for (int i = 1; i <= 5; i++)
            {
                DynamicColumnDefinition Column = new DynamicColumnDefinition();
                Column.header = "SYS_DATUM_" + i.ToString("00");
                Column.hidden = true;
                Column.key = "SYS_DATUM_" + i.ToString("00");
                Column.dataType = "date";
                Column.width = width;

                Columns.Add(Column);
            }

            return Columns.ToArray();
        }
        /// <summary>
        /// Returns the gross amount still open after the given splits, as text, together with its
        /// debit/credit side. splitInfos must not be null, because the private overload iterates
        /// it.
        /// </summary>
        [HttpPost]
        [Route("CalcSumRest")]
        public UmsatzValues CalcSumRest(SplitInfo[] splitInfos, string mainBrutto)
        {
            var res = new UmsatzValues();
            double dMainBrutto = 0;

            // A missing or unparsable mainBrutto leaves the value at 0, so the result is then the
            // negated sum of the splits. Parsing uses the thread's current culture.
            double.TryParse(mainBrutto, out dMainBrutto);

            // The output is always formatted with German culture, regardless of the system culture
            // that GetUmsatz uses for the same computation.
            var ci = new System.Globalization.CultureInfo("de-DE");

            double dSummeBrutto = CalcSumRest(dMainBrutto, splitInfos);

            // A positive remainder is debit "S". Zero and negative remainders are both "H".
            if (dSummeBrutto > 0)
            {
                res.SH = "S";
            }
            else
            {
                res.SH = "H";
            }

            // The sign is kept in the text. A remainder of -12.5 becomes "-12,50" with SH "H", and
            // 119 becomes "119,00" with SH "S".
            res.Umsatz = dSummeBrutto.ToString("F02", ci);

            return res;
        }

        /// <summary>
        /// Returns, as formatted text, the net share of a percentage of a gross amount at the given
        /// VAT rate, using the system culture. The arithmetic itself is done by CHelpFunctions.
        /// </summary>
        [HttpGet]
        [Route("CalculatePercentNetto")]
        public IHttpActionResult CalculatePercentNetto(double brutto, double mwst, double percent)
        {
            var res = new ObservableResult<string>(true);
            var settings = MachineSettings.GetGlobalSettings();

            // For a zero gross amount no calculation is made and ResultObject keeps whatever the
            // ObservableResult constructor gave it.
            if (brutto != 0)
            {
                string summeStr = CHelpFunctions.CalculatePercentNettoStr(brutto, mwst, percent, settings.BaseSystemContext.CurrentCultureInfo);

                res.ResultObject = summeStr;
            }

            return Ok(res);
        }


        /// <summary>
        /// Reads the "Konto" index field of a capture document and returns it as an integer. -1
        /// stands for "no usable account".
        /// </summary>
        [HttpGet]
        [Route("getkontofromindex")]
        public IHttpActionResult GetKontoFromIndex(string sHeftID)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();

            if (!WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext).Authorize(User, sHeftID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[0]);
            }
            ObservableResult<int> ret = new ObservableResult<int>(true);

            try
            {
                // Builds the capture index collection for the document and loads it through the
                // IExtendedDocIndex interface before reading DocIndex.
                CapIndexCollection CapIndex = new CapIndexCollection(settings.BaseSystemContext, sHeftID, false, false, false, false, false, true);
                ((IExtendedDocIndex)CapIndex).Load();

                string kontoStr = CapIndex.DocIndex.GetIndexField("Konto");

                if (!string.IsNullOrWhiteSpace(kontoStr))
                {
                    int konto;
                    // Non-numeric text, and values outside the int range, give -1 just like an
                    // empty field, and in both cases Error is null. The client cannot tell "no
                    // account" from "unreadable account" by the result alone.
                    if (int.TryParse(kontoStr, out konto))
                    {
                        ret.ResultObject = konto;
                        ret.Error = null;
                        return Ok(ret);
                    }
                    else
                    {
                        ret.ResultObject = -1;
                        ret.Error = null;
                        return Ok(ret);
                    }
                }
                else
                {
                    ret.Error = null;
                    ret.ResultObject = -1;
                    return Ok(ret);
                }

            }
            catch (Exception ex)
            {
                // Any failure still answers HTTP 200, with ResultObject -1 and the full exception
                // text, including the document id, inside Error.
                ret.Error = new CManageError("Unerwarteter Fehler beim Abrufen des Kontos für ID '" + sHeftID + "':\n\n" + ex.ToString());
                ret.ResultObject = -1;
                return Ok(ret);
            }
        }

        /// <summary>
        /// Builds one new split row from the client's input and the splits already entered, and
        /// returns it with the updated remaining amount. Nothing is written to the database here;
        /// the row is only returned. docUID and wfUID are copied into the row unchanged, without a
        /// document access check.
        /// </summary>
        [HttpPost]
        [Route("CalculateSplitEntry")]
        public IHttpActionResult CalculateSplitEntry(string docUID, string wfUID, CalculateSplitInfo cpi)
        {
            var settings = MachineSettings.GetGlobalSettings();
            ObservableResult<SplitInfoExt> ret = new ObservableResult<SplitInfoExt>(true);
            SplitInfoExt splitInfo = null;

            try
            {
                double dMainBrutto = 0;

                // An unparsable main gross amount counts as 0, which makes the remainder the
                // negated sum of the existing splits.
                double.TryParse(cpi.mainBrutto, out dMainBrutto);

                System.Console.WriteLine("=> mainbrutto: " + cpi.mainBrutto);

                CultureInfo ci = settings.BaseSystemContext.CurrentCultureInfo;

                splitInfo = new SplitInfoExt();

                // New rows always start with booking flag 0.
                int buchFlag = 0;
                string kostmenge = cpi.kostmenge;
                string mwst = cpi.mwst;

                splitInfo.HEFT_ID = docUID;
                splitInfo.BUCHFLAG = buchFlag;
                splitInfo.KOSTMENGE = kostmenge;
                double dmwst = 0;
                double.TryParse(mwst, out dmwst);

                splitInfo.SH = cpi.sh;

                int multi = 1;
                // "H" turns the stored amounts negative. "S" and any other value keep them
                // positive.
                switch (cpi.sh)
                {
                    case "S":
                        break;
                    case "H":
                        multi = -1;
                        break;
                }

                double dNetto = 0;
                double dBrutto = 0;

                // The remainder is computed before the new row is added. Only this value decides
                // whether the entered amount is read as gross or as net.
                double dSummeBrutto = CalcSumRest(dMainBrutto, cpi.splitInfos);

                splitInfo.MWST = dmwst;
                // The rate is stored as given, then turned into a factor. For example, 19 becomes
                // 1.19 and an unparsable rate becomes 1.0.
                dmwst = 1 + (dmwst / 100);

                double summenew = 0;
                // The entered amount is expected unsigned. The side given by sh supplies the sign
                // through multi.
                double.TryParse(cpi.umsatz, out summenew);
                // STANDARD 
                if (System.Math.Abs(dSummeBrutto - (multi * summenew)) < 0.01)
                {
                    // When the signed entry matches the open remainder to within 0.01, it is taken
                    // as the gross amount and the net amount is derived. Example: main gross 119,
                    // no splits, umsatz "119", sh "S" gives a remainder of 119, so it matches and
                    // the row gets brutto 119 and netto 119 / 1.19 = 100.
                    dBrutto = summenew;

                    double.TryParse(cpi.umsatz, out dBrutto);
                    dNetto = dBrutto / dmwst;
                    // Rounds to two decimals by adding 0.5 to the cent value and truncating. With
                    // brutto 100 at 19 %, netto is 84.0336..., times 100 is 8403.36, plus 0.5 is
                    // 8403.86, truncated to 8403, giving 84.03.
                    dNetto = (int)(dNetto * 100 + 0.5) / 100d;

                    // Round-trips the rounded value through a two-decimal string in the system
                    // culture. If that parse fails, the net amount becomes 0.
                    if (!double.TryParse(dNetto.ToString("F02", ci), NumberStyles.Float, ci, out dNetto))
                    {
                        dNetto = 0;
                    }
                }
                else
                {
                    // Otherwise the entry is taken as the net amount and the gross amount is
                    // derived. Example: main gross 119, umsatz "50", sh "S" gives a remainder of
                    // 119, which does not match, so netto is 50 and brutto is 50 × 1.19 = 59.5.
                    dNetto = summenew;
                    dBrutto = dNetto * dmwst;
                    dBrutto = (int)(dBrutto * 100 + 0.5) / 100d;

                    if (!double.TryParse(dBrutto.ToString("F02"), out dBrutto))
                    {
                        dBrutto = 0;
                    }
                }

                // The signed amounts feed CalcSumRest for later splits, and the unsigned ones fill
                // the visible grid columns. Example: main gross -119, sh "H", umsatz "119"
                // matches, so BRUTTO -119 and NETTO -100 are stored while the views show 119 and
                // 100.
                splitInfo.NETTO = multi * dNetto;
                splitInfo.BRUTTO = multi * dBrutto;
                splitInfo.NETTOVIEW = dNetto;
                splitInfo.BRUTTOVIEW = dBrutto;

                splitInfo.WF_ID = wfUID;
                splitInfo.SL_BU = cpi.bu;

                long gkonto = 0;
                int uknr = -1;
                // Splits the counter-account text into account number and sub-account. The
                // sub-account is kept only for the IS Fibu; every other Fibu resets it to -1.
                common_cs.CHelpers.SplitGKonto(cpi.gkonto, out gkonto, out uknr);
                bool MWSTBerechnungAktiv = false;

                if (settings.BaseSystemContext.ConContext.Fibu == FIBU.IS)
                {
                    MWSTBerechnungAktiv = true;
                }
                else
                {
                    MWSTBerechnungAktiv = false;
                }

                if (!MWSTBerechnungAktiv)
                {
                    uknr = -1;
                }

                splitInfo.GKONTO = gkonto;

                // UKNR is assigned only when a sub-account survived the step above. Otherwise the
                // property keeps its default.
                if (uknr != -1)
                {
                    splitInfo.UKNR = uknr;
                }

                splitInfo.GKONTO_BEZ_ = cpi.gkonto_bez;

                splitInfo.KOST1 = cpi.kost1;
                splitInfo.KOST_1_BEZ_ = cpi.kost1_bez;

                splitInfo.KOST2 = cpi.kost2;
                splitInfo.KOST_2_BEZ_ = cpi.kost2_bez;

                splitInfo.BUTEXT = cpi.text;
                splitInfo.BELEGFELD2 = cpi.beleg2;

                // Each string field is trimmed. A null value throws, which the catch below turns
                // into an error result with HTTP 200.
                splitInfo.SYS_STRING_01 = cpi.sys_string_01.Trim();
                splitInfo.SYS_STRING_02 = cpi.sys_string_02.Trim();
                splitInfo.SYS_STRING_03 = cpi.sys_string_03.Trim();
                splitInfo.SYS_STRING_04 = cpi.sys_string_04.Trim();
                splitInfo.SYS_STRING_05 = cpi.sys_string_05.Trim();
                splitInfo.SYS_STRING_06 = cpi.sys_string_06.Trim();
                splitInfo.SYS_STRING_07 = cpi.sys_string_07.Trim();
                splitInfo.SYS_STRING_08 = cpi.sys_string_08.Trim();
                splitInfo.SYS_STRING_09 = cpi.sys_string_09.Trim();
                splitInfo.SYS_STRING_10 = cpi.sys_string_10.Trim();
                // Dates sent by the client are converted to server local time before they are
                // stored in the row.
                splitInfo.SYS_DATUM_01 = cpi.sys_datum_01.ToLocalTime();
                splitInfo.SYS_DATUM_02 = cpi.sys_datum_02.ToLocalTime();
                splitInfo.SYS_DATUM_03 = cpi.sys_datum_03.ToLocalTime();
                splitInfo.SYS_DATUM_04 = cpi.sys_datum_04.ToLocalTime();
                splitInfo.SYS_DATUM_05 = cpi.sys_datum_05.ToLocalTime();

                // A fresh 32-character upper-case hex identifier without dashes ("N" format) marks
                // the row. It is the key of the hidden BU_SLPIT_GUID grid column.
                splitInfo.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
                // The author code is the authenticated user name. FULLNAME takes the combined user
                // string from the user table, and falls back to the bare name when the lookup
                // reports an error.
                splitInfo.KUERZEL = User.Identity.Name;

                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    var kuerzelRes = UAManagement.FENSAREX.User.GetById(splitInfo.KUERZEL, con);
                    if (kuerzelRes.Error == null)
                    {
                        splitInfo.FULLNAME = kuerzelRes.CombinedUserString;
                    }
                    else
                    {
                        splitInfo.FULLNAME = splitInfo.KUERZEL;
                    }
                }

                splitInfo.ERSTELLT = DateTime.Now;
                // The position is one past the number of splits sent in. With three existing
                // splits the new row gets POS 4, whether or not earlier positions have gaps.
                splitInfo.POS = cpi.splitInfos.Length + 1;

                var tmp = new List<SplitInfo>();
                tmp.AddRange(cpi.splitInfos);
                tmp.Add(splitInfo);

                cpi.splitInfos = tmp.ToArray();

                // The remaining amount is recomputed with the new row included. In the -119
                // example above this gives -119 - (-119) = 0, so "0,00" with SH "H".
                splitInfo.umsatzValue = this.GetUmsatz(tmp.ToArray(), dMainBrutto, ci);
                splitInfo.SH = cpi.sh;

                

            }
            catch (Exception ex)
            {
                // Only the exception message is returned, with HTTP 200, and no partial row.
                ret.Error = new CManageError(ex.Message);
                return Ok(ret);
            }

            ret.ResultObject = splitInfo;
            return Ok(ret);
        }

        /// <summary>
        /// Looks up the description of a cost centre by mandate, office, current Fibu, company,
        /// number and cost type. An empty string comes back when the lookup returns null or reports
        /// an error.
        /// </summary>
        public string GetKostenstellenDescription(int mandNr, int kanzlei, int betriebNr, string kostenstelle, int kostArt)
        {
            var settings = MachineSettings.GetGlobalSettings();

            var kosteSTelle = new UAManagement.Fibu.KostenStelleInfo();

            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                kosteSTelle = UAManagement.Fibu.CKostenStelle.GetByPKey(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, kostenstelle, kostArt, con, true);
                if (kosteSTelle != null && kosteSTelle.Error == null)
                {
                    return kosteSTelle.BEZEICHNUNG;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the description of a counter account, or of its sub-account when the account
        /// text names one.
        /// </summary>
        private string GetDescription(int mandNr, int kanzlei, int betriebNr, string gkonto, MachineSettings settings)
        {
            int nUKNr = -1;
            long lKtoNr = -1;
            // lKtoNr and nUKNr start at -1, and the split call sets them from the account text.
            common_cs.CHelpers.SplitGKonto(gkonto, out lKtoNr, out nUKNr);

            UAManagement.Fibu.SachKontoInfo gKonto = null;
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                gKonto = UAManagement.Fibu.SachKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, lKtoNr, con);
            }

            var desc = "";
            // With a sub-account, the description of the first sub-account with that number is
            // used, which is null when none matches. Without a sub-account, the account
            // description is used, or "" when the account was not found.
            if (nUKNr != -1)
            {
                desc = gKonto.Unterkonten.Where(c => c.UKNR == nUKNr).Select(c => c.BEZEICHNUNG).FirstOrDefault();
            }
            else if (gKonto != null)
            {
                desc = gKonto.BEZEICHNUNG;
            }

            return desc;
        }


        /// <summary>
        /// Same result as the CalcSumRest action, but formatted in the given culture instead of
        /// always German.
        /// </summary>
        private UmsatzValues GetUmsatz(SplitInfo[] splitInfos, double dMainBrutto, System.Globalization.CultureInfo ci)
        {
            var res = new UmsatzValues();

            double umsatz = this.CalcSumRest(dMainBrutto, splitInfos);

            if (umsatz > 0)
            {
                res.SH = "S";
            }
            else
            {
                res.SH = "H";
            }

            res.Umsatz = umsatz.ToString("F02", ci);

            return res;
        }

        /// <summary>
        /// The remainder is main gross minus the sum of the signed BRUTTO values. Example: main
        /// gross 119 with splits of 59.5 and 30 leaves 29.5. A credit split stored as -20 raises
        /// the remainder by 20.
        /// </summary>
        private double CalcSumRest(double dMainBrutto, SplitInfo[] splitInfos)
        {

            double dSummeBrutto = 0;

            foreach (var item in splitInfos)
            {
                dSummeBrutto += item.BRUTTO;
            }

            return dMainBrutto - dSummeBrutto;
        }

        /// <summary>
        /// Reports, for four fixed custom-mask field names ("Sk-%", "SK-T", "N-T", "MWST"), whether
        /// the static custom mask contains a field with that name, ignoring case.
        /// </summary>
        [HttpGet]
        [Route("checkadditionaldatevfields")]
        public IHttpActionResult CheckAdditionalDatevFields()
        {

            var settings = MachineSettings.GetGlobalSettings();
            ObservableResult<KeyValuePair<string, bool>> ret = new ObservableResult<KeyValuePair<string, bool>>(false);
            var retObjects = new List<KeyValuePair<string, bool>>();

            try
            {
                var res = FieldHelper.GetStaticCustomMaskConfig("StaticCustomMask", settings.BaseSystemContext);

                // Each name adds exactly one pair, true or false, in the fixed order listed above.
                if (res != null)
                {
                    // SK-7 Existiert
                    if (res.Fields.Where(c => c.Name.ToUpper() == "Sk-%".ToUpper()).FirstOrDefault() != null)
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("Sk-%", true));
                    }
                    else
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("Sk-%", false));
                    }

                    // SK-T Existiert
                    if (res.Fields.Where(c => c.Name.ToUpper() == "SK-T".ToUpper()).FirstOrDefault() != null)
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("SK-T", true));
                    }
                    else
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("SK-T", false));
                    }

                    // N-T Existiert
                    var exField = res.Fields.Where(c => c.Name.ToUpper() == "N-T".ToUpper()).FirstOrDefault();

                    if (exField != null)
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("N-T", true));
                    }
                    else
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("N-T", false));
                    }

                    // MWST Existiert
                    var exField1 = res.Fields.Where(c => c.Name.ToUpper() == "MWST".ToUpper()).FirstOrDefault();

                    if (exField1 != null)
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("MWST", true));
                    }
                    else
                    {
                        retObjects.Add(new KeyValuePair<string, bool>("MWST", false));
                    }

                    ret.Error = null;
                    ret.ResultObjectCollection = retObjects.ToArray();
                    return Ok(ret);
                }

                // Without a custom mask configuration the result is an empty collection with no
                // error, not four false entries.
                ret.Error = null;
                ret.ResultObjectCollection = retObjects.ToArray();
                return Ok(ret);
            }
            catch (Exception ex)
            {
                // On failure the collection is null and Error holds the full exception text, still
                // with HTTP 200.
                ret.Error = new CManageError("Fehler beim Abrufen der 'StaticCustomMask':\n\n" + ex.ToString());
                ret.ResultObjectCollection = null;
                return Ok(ret);
            }
        }

        /// <summary>
        /// Returns every index part of one capture document: document index, extended index, Fibu
        /// main and split data, goods receipt, ERP orders, ZUGFeRD data and workflow history.
        /// Before returning, the document index is completed with default values, and that
        /// completed index may be saved, so this GET can write to the database.
        /// </summary>
        [HttpGet]
        [Route("GetIndexFieldData/{sHeftId}")]
        public IHttpActionResult GetIndexFieldData(string sHeftId)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();

            if (!WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext).Authorize(User, sHeftId, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[0]);
            }

            // Uses the short constructor. The full list of flags is only used for the
            // default-value collection further down.
            var capIndex = new CapIndexCollection(settings.BaseSystemContext, sHeftId, true);
            ObservableResult<CapIndexInfoObjects> res = new ObservableResult<CapIndexInfoObjects>(true);

            try
            {
                ((IExtendedDocIndex)capIndex).Load();

                // Each part is read only if the loaded collection has it. Single-object parts stay
                // null when absent, while array parts default to empty arrays, so the client can
                // iterate them without null checks.
                StringKeyValuePaarInfo[] DocIndexInfos = null;
                if (capIndex.DocIndex != null)
                {
                    DocIndexInfos = capIndex.DocIndex.GetInfoData();
                }

                StringKeyValuePaarInfo[] ExtDocIndexInfos = null;
                if (capIndex.ExtDocIndex != null)
                {
                    ExtDocIndexInfos = capIndex.ExtDocIndex.GetInfoData();
                }

                SysBuMainInfoBase SysBuMainInfoBase = null;
                if (capIndex.FibuMainIndex != null)
                {
                    SysBuMainInfoBase = capIndex.FibuMainIndex.GetInfoData();
                }

                SplitInfo[] SplitInfos = new SplitInfo[0];
                if (capIndex.FibuSplitIndex != null)
                {
                    SplitInfos = capIndex.FibuSplitIndex.GetInfoData();
                }

                WareneingangInfo[] WareneingangInfos = new WareneingangInfo[0];
                if (capIndex.WareneingangIndex != null)
                {
                    WareneingangInfos = capIndex.WareneingangIndex.GetInfoData();
                }

                BuWkInfoBase[] BuWkInfos = new BuWkInfoBase[0];
                if (capIndex.WawiOrders != null)
                {
                    BuWkInfos = capIndex.WawiOrders.GetInfoData();
                }

                ZUGPFeRDIndexInfo ZUGPFeRDIndexInfo = null;
                if (capIndex.ZUGFeRD != null)
                {
                    ZUGPFeRDIndexInfo = capIndex.ZUGFeRD.GetInfoData();
                }

                List<Dralalio.ApproveService.CWFHistoryEntry> workflowHist = new List<Dralalio.ApproveService.CWFHistoryEntry>();

                // Workflow history is fetched by document id through its own manager, independent
                // of the index collection.
                var workflowManager = new WorkflowManagerBase(settings.BaseSystemContext);
                workflowHist.AddRange(workflowManager.GetWFHistoryEntrysFromDocId(sHeftId));

                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    CDocumentData Dok = Document.GetById(sHeftId, con);
                    // A second collection is used for defaults. It receives the loaded document
                    // index values and is completed and saved separately from capIndex.
                    var defaultIndex = new CapIndexCollection(settings.BaseSystemContext, sHeftId, false, false, false, false, false, true, true, true);

                    DateTime? created = null;
                    // The creation date is taken from the file item of the document's first page.
                    // Any failure, for example a document without pages, leaves it null rather
                    // than failing the request.
                    try
                    {
                        PageInfo firstPage = Page.GetFirstPageByHeftID(sHeftId, con);
                        CFileItem fileItem = CFileItem.LoadData(settings.BaseSystemContext, firstPage.SYS_ID, default(DOK_ART), con);
                        created = fileItem.Data.ERSTELLT;
                    }
                    catch (Exception)
                    {
                        created = null;
                    }

                    // Field descriptions of the document's target archive, in selection order, and
                    // the custom mask are both passed to the default-value completion.
                    List<Feldbeschreibung> fieldDescriptions = CAROFieldHelpers.GetFildsDescriptionListSorted(Dok.ZIELARO, settings.BaseSystemContext.ConContext.ConnStrUD, false, CAROFieldHelpers.FieldSelectType.SELECT_ORDER);
                    var CFMask = FieldHelper.GetStaticCustomMaskConfig("StaticCustomMask", settings.BaseSystemContext);

                    defaultIndex.DocIndex.SetInfoData(DocIndexInfos);
                    // Saving happens only when the completion reports that it changed something,
                    // and it uses the same open connection.
                    if (CCapUDDocument.CompleteIndexWithDefaultValues(Dok.ZIELARO, created, defaultIndex, (int)settings.BaseSystemContext.ConContext.Fibu, fieldDescriptions.ToArray(), con, CFMask))
                    {
                        ((IExtendedDocIndex)defaultIndex).Save(con);
                    }

                    // The returned document index is the completed one, so defaults appear in the
                    // response even though the other parts come from the first load.
                    DocIndexInfos = defaultIndex.DocIndex.GetInfoData();
                }

                var mainObj = new CapIndexInfoObjects();
                mainObj.BuMainInfoBase = SysBuMainInfoBase;
                mainObj.BuWkInfos = BuWkInfos;
                mainObj.DocIndexInfos = DocIndexInfos;
                mainObj.ExtDocIndexInfos = ExtDocIndexInfos;
                mainObj.SplitInfos = SplitInfos;
                mainObj.WareneingangsInfos = WareneingangInfos;
                mainObj.ZUGPFeRDIndexInfo = ZUGPFeRDIndexInfo;
                mainObj.WfHistoryInfos = workflowHist.ToArray();

                res.ResultObject = mainObj;
            }
            catch (Exception ex)
            {
                // Any failure while loading or completing answers HTTP 500 with the exception.
                return InternalServerError(ex);
            }

            return Ok(res);
        }

        /// <summary>
        /// Adds a project through UDProjekt and always answers HTTP 200. Success or failure is
        /// carried in the BoolResult.
        /// </summary>
        [HttpPost]
        [Route("AddProject")]
        public IHttpActionResult AddProject(UAManagement.Fibu.ProjektInfo project)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<BoolResult> ret = new ObservableResult<BoolResult>(false);
            // The starting value only matters if an exception is thrown before the call returns.
            // In that case it is turned into a failure with a fixed German message, and the
            // exception detail is not passed on.
            BoolResult result = new BoolResult(true, "");

            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    result = UDProjekt.AddProjekt(project, con);
                }
            }
            catch (Exception)
            {
                result.Result = false;
                result.Error = new CManageError("Es ist ein Fehler beim Hinzufügen des Projekts aufgetreten.");
            }

            ret.ResultObject = result;
            return Ok(ret);
        }

        /// <summary>
        /// Same pattern as AddProject, for updating an existing project.
        /// </summary>
        [HttpPost]
        [Route("EditProject")]
        public IHttpActionResult EditProject(UAManagement.Fibu.ProjektInfo project)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<BoolResult> ret = new ObservableResult<BoolResult>(false);
            BoolResult result = new BoolResult(true, "");

            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    result = UDProjekt.EditProject(project, con);
                }
            }
            catch (Exception)
            {
                result.Result = false;
                result.Error = new CManageError("Es ist ein Fehler beim Aktualisieren des Projekts aufgetreten.");
            }

            ret.ResultObject = result;
            return Ok(ret);
        }

        /// <summary>
        /// Returns the last project entry from UDProjekt. There is no try block, so a connection or
        /// query failure escapes the action instead of being wrapped in the result.
        /// </summary>
        [HttpGet]
        [Route("GetLastProject")]
        public IHttpActionResult GetLastProject()
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<IntResult> ret = new ObservableResult<IntResult>(false);
            // This starting value of 1000 is replaced by whatever UDProjekt.GetLastProject returns
            // whenever the call completes.
            ret.ResultObject = new IntResult(1000, "");

            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                ret.ResultObject = UDProjekt.GetLastProject(con);
            }

            return Ok(ret);
        }

        /// <summary>
        /// Returns all projects. The empty starting array is replaced by the query result, and
        /// errors are not caught here.
        /// </summary>
        [HttpGet]
        [Route("GetProjects")]
        public IHttpActionResult GetProjects()
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<UAManagement.Fibu.ProjektInfo[]> ret = new ObservableResult<UAManagement.Fibu.ProjektInfo[]>(false);
            UAManagement.Fibu.ProjektInfo[] projects = new UAManagement.Fibu.ProjektInfo[0];

            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                projects = UDProjekt.GetProjects(con);
            }

            ret.ResultObject = projects;
            return Ok(ret);
        }

        /// <summary>
        /// Returns the same index parts as GetIndexFieldData for several documents in one call, but
        /// without completing defaults and without saving.
        /// </summary>
        [HttpPost]
        [Route("GetMultipleIndexFieldData")]
        public IHttpActionResult GetMultipleIndexFieldData(string[] sArrDocID)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            var indexAccess = WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext);


            // Every id is authorized before any data is loaded. One refused id rejects the whole
            // request with 401.
            foreach (var item in sArrDocID)
            {
                if (!indexAccess.Authorize(User, item, OAuthSettings.GetSecretIDBase64()))
                {
                    return Unauthorized(new AuthenticationHeaderValue[0]);
                }
            }

            List<CapIndexInfoObjects> returnedValues = new List<CapIndexInfoObjects>();
            ObservableResult<CapIndexInfoObjects> infoObejcts = new ObservableResult<CapIndexInfoObjects>(false);

            try
            {
                // Results are added in the order of the ids sent in. A repeated id is loaded and
                // returned again.
                foreach (var item in sArrDocID)
                {
                    var CapIndex = new CapIndexCollection(settings.BaseSystemContext, item, true);

                    ((IExtendedDocIndex)CapIndex).Load();

                    StringKeyValuePaarInfo[] GlobalDocIndexInfos = null;
                    if (CapIndex.DocIndex != null)
                    {
                        GlobalDocIndexInfos = CapIndex.DocIndex.GetInfoData();
                    }

                    StringKeyValuePaarInfo[] GlobalDocIndexExtInfos = null;
                    if (CapIndex.ExtDocIndex != null)
                    {
                        GlobalDocIndexExtInfos = CapIndex.ExtDocIndex.GetInfoData();
                    }

                    SysBuMainInfoBase SysBuMainInfoBase = null;
                    if (CapIndex.FibuMainIndex != null)
                    {
                        SysBuMainInfoBase = CapIndex.FibuMainIndex.GetInfoData();
                    }

                    SplitInfo[] SplitInfos = new SplitInfo[0];
                    if (CapIndex.FibuSplitIndex != null)
                    {
                        SplitInfos = CapIndex.FibuSplitIndex.GetInfoData();
                    }

                    WareneingangInfo[] WareneingangInfos = new WareneingangInfo[0];
                    if (CapIndex.WareneingangIndex != null)
                    {
                        WareneingangInfos = CapIndex.WareneingangIndex.GetInfoData();
                    }

                    BuWkInfoBase[] BuWkInfos = new BuWkInfoBase[0];
                    if (CapIndex.WawiOrders != null)
                    {
                        BuWkInfos = CapIndex.WawiOrders.GetInfoData();
                    }

                    ZUGPFeRDIndexInfo ZUGPFeRDIndexInfo = null;
                    if (CapIndex.ZUGFeRD != null)
                    {
                        ZUGPFeRDIndexInfo = CapIndex.ZUGFeRD.GetInfoData();
                    }

                    List<Dralalio.ApproveService.CWFHistoryEntry> workflowHist = new List<Dralalio.ApproveService.CWFHistoryEntry>();

                    var x = new WorkflowManagerBase(settings.BaseSystemContext);
                    using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                    {
                        con.Open();
                        workflowHist.AddRange(x.GetWFHistoryEntrysFromDocId(item));
                    }

                    var mainObj = new CapIndexInfoObjects();
                    mainObj.BuMainInfoBase = SysBuMainInfoBase;
                    mainObj.BuWkInfos = BuWkInfos;
                    mainObj.DocIndexInfos = GlobalDocIndexInfos;
                    mainObj.ExtDocIndexInfos = GlobalDocIndexExtInfos;
                    mainObj.SplitInfos = SplitInfos;
                    mainObj.WareneingangsInfos = WareneingangInfos;
                    mainObj.ZUGPFeRDIndexInfo = ZUGPFeRDIndexInfo;
                    mainObj.WfHistoryInfos = workflowHist.ToArray();

                    returnedValues.Add(mainObj);
                }

                infoObejcts.ResultObjectCollection = returnedValues.ToArray();
                infoObejcts.Error = null;
            }
            catch (Exception ex)
            {
                // A failure on any document fails the whole batch with HTTP 500, so no partial
                // list is returned.
                return InternalServerError(ex);
            }

            return Ok(infoObejcts);
        }

        /// <summary>
        /// Builds the input-mask field list for a document's main index. It starts from the capture
        /// mask of the document's target archive, merges fields that archive marks as appended, and
        /// then either reshapes everything by the static custom mask or filters to the
        /// Fibu-specific fields. After that it attaches list and tree entries, computes which
        /// fields must refresh when another changes, and may add a project number field.
        /// </summary>
        [HttpGet]
        [Route("GetIndexFieldDefinition/{sHeftId}")]
        public IHttpActionResult GetIndexFieldDefinition(string sHeftId)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();

            FeldInfoExt[] erfMaskInfo = null;
            List<FeldInfoExt> eMaskList = null;

            // Set from the system context below, and used again later for the no-custom-mask
            // branch and for the project number field.
            bool appendedFieldFlag = false;

            if (!WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext).Authorize(User, sHeftId, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[0]);
            }

            ObservableResult<FeldInfoResult> retObject = new ObservableResult<FeldInfoResult>(true);

            try
            {
                CDocumentData Dok = null;

                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    Dok = Document.GetById(sHeftId, con);

                    // A missing document or a document load error throws inside the try, which the
                    // catch turns into HTTP 500 with that message.
                    if (Dok != null && Dok.Error == null)
                    {
                        erfMaskInfo = FieldHelper.GetFieldsFromMask(Dok.ZIELARO, settings.BaseSystemContext.ConContext.Fibu, false, con);
                    }
                    else
                    {
                        if (Dok == null)
                        {
                            throw new Exception(string.Format("Dokument mit ID: '{0}' existiert nicht.", sHeftId));
                        }
                        else
                        {
                            throw new Exception(Dok.Error.ToString());
                        }
                    }

                    // eMaskList keeps the unmodified mask fields. Only the no-custom-mask branch
                    // further down works from it, so changes to erfMaskInfo in this block do not
                    // reach that branch.
                    eMaskList = new List<FeldInfoExt>(erfMaskInfo);

                    List<FeldInfoExt> extraFields = new List<FeldInfoExt>(erfMaskInfo);

                    // With the system flag set, appended fields come from the helper. Otherwise
                    // the appended field descriptions of the archive are merged by hand below.
                    appendedFieldFlag = SystemContextVarHelper.GetAppendedFieldsInMaskFlag(con);
                    if (appendedFieldFlag)
                    {
                        var adFields = FieldHelper.GetFieldInfosWithAppended(erfMaskInfo, Dok.ZIELARO, settings.BaseSystemContext.ConContext.ConnStrUD);
                        extraFields.AddRange(adFields.ToArray());

                        erfMaskInfo = extraFields.ToArray();
                    }
                    else
                    {
                        double dScale = 1.2;
                        int nYAdd = 0;

                        List<FeldInfoExt> listeCompleteFields = new List<FeldInfoExt>(erfMaskInfo);
                        IEnumerable<Feldbeschreibung> listeAllAppendedFields = CAROFieldHelpers.GetFildsDescriptionListSorted(Dok.ZIELARO, settings.BaseSystemContext.ConContext.ConnStrUD, false, CAROFieldHelpers.FieldSelectType.SELECT_APPENDED);

                        foreach (Feldbeschreibung feld in listeAllAppendedFields)
                        {
                            // Only descriptions with a non-zero appended flag are merged, and the
                            // TAG match is case-insensitive.
                            if (feld.Appended_Flag != 0)
                            {
                                FeldInfoExt tmpField = listeCompleteFields.Where(c => c.TAG.ToUpper() == feld.szName.ToUpper()).FirstOrDefault();

                                if (tmpField != null)
                                {
                                    // A mask field that already exists takes over the
                                    // description's appended flag. A new field built from the
                                    // description is added afterwards in either case.
                                    if (tmpField.APPENDED_FLAG != feld.Appended_Flag)
                                    {
                                        tmpField.APPENDED_FLAG = feld.Appended_Flag;
                                    }
                                }
                                // Connection credentials of the field description are blanked
                                // before the description is copied into a field that may be sent
                                // to the client.
                                feld.szDBpwd = "";
                                feld.szDBUser = "";
                                feld.szDBFieldConnStr = "";

                                FeldInfoExt newField = new FeldInfoExt(feld);

                                // X positions are scaled by 1.2 and reduced by just under 2, then
                                // truncated. Example: xa 100 gives 120 - 1.99999999999999956,
                                // which the double arithmetic rounds to exactly 118, so the result
                                // is 118. xa 0 gives -1.99..., truncated toward zero to -1.
                                newField.XA = (int)((double)feld.xa * 1.2 - 1.99999999999999956);
                                newField.XE = (int)((double)feld.xe * 1.2 - 1.99999999999999956);
                                // Y positions are scaled only for flag 1, by 1.2 plus the scaled
                                // offset nYAdd. Since nYAdd is 0 the offset adds nothing: ya 50
                                // gives 60.
                                if (newField.APPENDED_FLAG == 1)
                                {
                                    newField.YA = (int)((double)feld.ya * dScale - 0) + (int)((double)nYAdd * dScale - 0);
                                    newField.YE = (int)((double)feld.ye * dScale - 0) + (int)((double)nYAdd * dScale - 0);
                                }

                                listeCompleteFields.Add(newField);
                            }
                        }

                        erfMaskInfo = listeCompleteFields.ToArray();
                    }
                }

                //Has a CF Mask
                var CFMask = FieldHelper.GetStaticCustomMaskConfig("StaticCustomMask", settings.BaseSystemContext);

                // With a custom mask, the result becomes exactly its visible non-split entries
                // that match a mask field, in TabIndex order at this stage. Everything else from
                // the archive mask is dropped.
                if (CFMask != null)
                {
                    var x = CFMask.Fields.Where(c => !c.Name.EndsWith(" Splitt")).OrderBy(c => c.TabIndex).ToArray();

                    List<FeldInfoExt> tmpFieldList = new List<FeldInfoExt>();

                    foreach (var item in x)
                    {
                        var fieldName = item.Name;

                        // Custom mask names are translated to archive field names before matching.
                        // The match against TAG ignores case.
                        fieldName = FieldHelper.GetArchivNameFromCustomMaskName(fieldName);

                        var unusedField = erfMaskInfo.Where(c => c.TAG.ToUpper() == fieldName.ToUpper()).FirstOrDefault();

                        if (unusedField == null)
                        {
                            // An SH entry with no field of its own widens the amount field
                            // collected earlier to the SH entry's right edge. This only works if
                            // the UMSATZ entry comes earlier in TabIndex order, and unmatched
                            // entries are skipped either way.
                            if (fieldName == "SH")
                            {
                                unusedField = tmpFieldList.Where(c => c.Name.ToUpper() == "umsatz".ToUpper()).FirstOrDefault();
                                if (unusedField != null)
                                {
                                    unusedField.XE = item.XE;
                                }
                            }

                            continue;
                        }

                        // Matched fields take the document's target archive and the custom mask's
                        // geometry. X is scaled like the appended fields, Y is used unscaled: XA
                        // 100 gives 118 and YA 40 stays 40.
                        unusedField.ARO = Dok.ZIELARO;

                        unusedField.XA = (int)((double)item.XA * 1.2 - 1.99999999999999956);
                        unusedField.XE = (int)((double)item.XE * 1.2 - 1.99999999999999956);
                        unusedField.YA = (int)((double)item.YA * 1.0 - 0);
                        unusedField.YE = (int)((double)item.YE * 1.0 - 0);

                        //replace index with correct arc idx Key
                        if (!string.IsNullOrWhiteSpace(unusedField.ArcIdxKey))
                        {
                            // The archive index key wins as the tag. Without one, the tag comes
                            // from the custom mask name with the " Splitt" suffix removed, and the
                            // name "MWST-BETRAG1" gets a fixed tag and key instead.
                            unusedField.TAG = unusedField.ArcIdxKey;
                        }
                        else
                        {
                            if(item.Name.Replace(" Splitt", "").ToUpper() == "MWST-BETRAG1")
                            {
                                unusedField.TAG = "MwSt-Betrag 1";
                                unusedField.ArcIdxKey = "MWST_BETRAG_1";
                            }
                            else
                            {
                                unusedField.TAG = item.Name.Replace(" Splitt", "");
                                unusedField.ArcIdxKey = unusedField.TAG;
                            }
                        }

                        //replace name from custom mask
                        unusedField.Name = item.Name;
                        // Name and label come from the custom mask entry, so the client sees
                        // custom mask names rather than archive names.
                        unusedField.Label = item.Label;

                        // Invisible entries are still matched and modified, but they are left out
                        // of the result.
                        if (item.Visible)
                        {
                            tmpFieldList.Add(unusedField);
                        }
                    }

                    erfMaskInfo = tmpFieldList.ToArray();
                }
                else
                {
                    // Without a custom mask, the appended flag again chooses between the helper
                    // and the hand merge. Both branches start from the untouched eMaskList.
                    if (appendedFieldFlag)
                    {
                        // The Fibu-specific subset is only used to decide which appended fields
                        // the helper returns. The result is the full mask list plus those appended
                        // fields, and it is filtered once more after this if/else.
                        var x = FieldHelper.GetFibuSpecificFields(eMaskList.ToArray(), settings.BaseSystemContext.ConContext.Fibu, false);
                        var extraFields = new List<FeldInfoExt>(x);

                        var adFields = FieldHelper.GetFieldInfosWithAppended(x, Dok.ZIELARO, settings.BaseSystemContext.ConContext.ConnStrUD);
                        eMaskList.AddRange(adFields.ToArray());

                        erfMaskInfo = eMaskList.ToArray();
                    }
                    else
                    {
                        double dScale = 1.2;
                        int nYAdd = 0;

                        List<FeldInfoExt> listeCompleteFields = new List<FeldInfoExt>(eMaskList);
                        IEnumerable<Feldbeschreibung> listeAllAppendedFields = CAROFieldHelpers.GetFildsDescriptionListSorted(Dok.ZIELARO, settings.BaseSystemContext.ConContext.ConnStrUD, false, CAROFieldHelpers.FieldSelectType.SELECT_APPENDED);

                        foreach (Feldbeschreibung feld in listeAllAppendedFields)
                        {
                            if (feld.Appended_Flag != 0)
                            {
                                FeldInfoExt tmpField = listeCompleteFields.Where(c => c.TAG.ToUpper() == feld.szName.ToUpper()).FirstOrDefault();
                                feld.szDBpwd = "";
                                feld.szDBUser = "";
                                feld.szDBFieldConnStr = "";

                                // Unlike the merge above, a field that already exists is updated
                                // in place, taking the flag and the scaled geometry, and no second
                                // copy is added.
                                if (tmpField == null)
                                {
                                    FeldInfoExt newField = new FeldInfoExt(feld);

                                    newField.XA = (int)((double)feld.xa * 1.2 - 1.99999999999999956);
                                    newField.XE = (int)((double)feld.xe * 1.2 - 1.99999999999999956);
                                    if (newField.APPENDED_FLAG == 1)
                                    {
                                        newField.YA = (int)((double)feld.ya * dScale - 0) + (int)((double)nYAdd * dScale - 0);
                                        newField.YE = (int)((double)feld.ye * dScale - 0) + (int)((double)nYAdd * dScale - 0);
                                    }

                                    listeCompleteFields.Add(newField);
                                }
                                else
                                {
                                    tmpField.APPENDED_FLAG = feld.Appended_Flag;
                                    tmpField.XA = (int)((double)feld.xa * 1.2 - 1.99999999999999956);
                                    tmpField.XE = (int)((double)feld.xe * 1.2 - 1.99999999999999956);
                                    if (tmpField.APPENDED_FLAG == 1)
                                    {
                                        tmpField.YA = (int)((double)feld.ya * dScale - 0) + (int)((double)nYAdd * dScale - 0);
                                        tmpField.YE = (int)((double)feld.ye * dScale - 0) + (int)((double)nYAdd * dScale - 0);
                                    }
                                }
                            }
                        }

                        erfMaskInfo = listeCompleteFields.ToArray();
                    }
                    // Both non-custom branches end in the Fibu-specific filter, so fields that do
                    // not belong to the current Fibu are removed here.
                    erfMaskInfo = FieldHelper.GetFibuSpecificFields(erfMaskInfo, settings.BaseSystemContext.ConContext.Fibu, false);
                }

                //order
                erfMaskInfo = Feld.OrderByMaskPositionExt(erfMaskInfo);

                // The field list is sorted by mask position before it is returned, so the TabIndex
                // order of the custom mask does not survive in the response.
                retObject.ResultObject = new FeldInfoResult();
                retObject.ResultObject.Fields = erfMaskInfo;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            // List, tree and description-combo entries are filled best effort. Any exception is
            // swallowed and the fields are returned without entries.
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();

                    foreach (var item in erfMaskInfo)
                    {
                        if (!string.IsNullOrWhiteSpace(item.TAG))
                        {
                            // Only fields with a non-blank tag get list or tree entries, looked up
                            // by that tag. Variable and fixed lists share the same loader.
                            if (item.ART == (int)ErfassungsMaskType.LISTEVARIABLE || item.ART == (int)ErfassungsMaskType.LISTEFIX || item.ART == (int)ErfassungsMaskType.TREEFIELD)
                            {
                                switch (item.ART)
                                {
                                    case (int)ErfassungsMaskType.LISTEVARIABLE:
                                    case (int)ErfassungsMaskType.LISTEFIX:
                                        item.LIST_ENTRIES = Feld.GetListFieldEntries(con, item.TAG);
                                        break;
                                    case (int)ErfassungsMaskType.TREEFIELD:
                                        item.TREE_ENTRIES = Feld.GetTreeFieldEntries(con, item.TAG);
                                        break;
                                }
                            }
                        }


                        // Description-combo entries are loaded for every field of that kind, even
                        // with a blank tag, and the error output of the loader is not checked.
                        if (item.EXT_ART == (int)UAManagement.Helpers.ErfassungsMaskType.DESCRIPTION_COMBO)
                        {
                            CManageError error;
                            item.DESCRIPTION_LIST_ENTRIES = Feld.GetDescriptionListFieldEntries(con, item.TAG, out error);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            //Updateabhängige Felder mitschicken
            var updatedepFields = new List<FieldDependencys>();

            // Inverts the DependentOn lists into a map from a source field to the fields that must
            // be refreshed when it changes. Example: if B and C both depend on A, the result holds
            // one entry for A with dependents B and C.
            foreach (var item in retObject.ResultObject.Fields)
            {
                if (item.DependentOn.Count > 0)
                {
                    foreach (var dependentFiedl in item.DependentOn)
                    {
                        // Entries are matched by exact field name. A field that depends on the
                        // same source twice is added to that source's list twice.
                        var res = updatedepFields.Where(c => c.FieldName == dependentFiedl).FirstOrDefault();
                        if (res != null)
                        {
                            res.DependentFields.Add(item.Name);
                        }
                        else
                        {
                            FieldDependencys x = new FieldDependencys();

                            x.FieldName = dependentFiedl;
                            x.DependentFields.Add(item.Name);

                            updatedepFields.Add(x);
                        }
                    }
                }
            }

            // Adds a project number field when the current user's setting asks for it. This last
            // lookup is outside any try, so a failure here is not turned into HTTP 500 by this
            // method.
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                var result = UAManagement.FENSAREX.User.GetUnidesShowProject(User.Identity.Name, con);

                if (result.Result && result.Error == null)
                {
                    var pj = 50;

                    retObject.ResultObject.Fields = FieldHelper.AddProjectNumberField(pj, retObject.ResultObject.Fields, appendedFieldFlag);
                }
            }

            // Dependencies are computed from the field list before the project number field is
            // added, so that field never appears as a dependent.
            retObject.ResultObject.Dependencys = updatedepFields.ToArray();

            return Ok(retObject);
        }

        /// <summary>
        /// Recomputes the values of dependent index fields for a document from the index data the
        /// client sends, and returns that index data with the updated document index. Nothing is
        /// saved here.
        /// </summary>
        [HttpPost]
        [Route("UpdateDependentFields")]
        public IHttpActionResult UpdateDependentFields(string docUID, UpdateDataFieldRequest request)
        {
            System.Console.WriteLine("[" + this.ToString() + "]");
            MachineSettings settings = MachineSettings.GetGlobalSettings();

            ObservableResult<CapIndexInfoObjects> retObject = new ObservableResult<CapIndexInfoObjects>(true);

            try
            {
                // The access check runs inside the try, so an exception during authorization
                // becomes HTTP 500 rather than 401.
                if (!WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext).Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
                {
                    return Unauthorized(new AuthenticationHeaderValue[0]);
                }

                // The archive is taken from the first field info of the request. An empty field
                // list makes this throw and answers HTTP 500.
                var it = CAROFieldHelpers.GetFildsDescriptionListSorted(request.feldInfos[0].ARO, settings.BaseSystemContext.ConContext.ConnStrUD, false, CAROFieldHelpers.FieldSelectType.SELECT_ORDER);
                var customConfig = FieldHelper.GetStaticCustomMaskConfig("StaticCustomMask", settings.BaseSystemContext);
                // Only DocIndexInfos is replaced. All other parts of the sent index go back to the
                // client unchanged.
                request.idx.DocIndexInfos = FieldHelper.UpdateDependentFields(request.feldInfos[0].ARO, docUID, request.idx.DocIndexInfos, settings.BaseSystemContext, customConfig);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            retObject.ResultObject = request.idx;

            return Ok(retObject);
        }

        //Save Mask Input Data
        [HttpPost]
        [Route("SaveCapIndex")]
        public IHttpActionResult SaveCapIndex(int mandNr, int kanzlei, int betriebNr, string DocId, CapIndexInfoObjects idx)
        {
            // Saves index data entered in the mask and then checks the document's mandatory
            // fields. It returns the save result together with the resulting document state.
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            System.Console.WriteLine("[" + this.ToString() + "]");
            ObservableResult<SaveIndexResult> retObject = new ObservableResult<SaveIndexResult>(true);
            SaveIndexResult res = new SaveIndexResult();

            try
            {
                if (!WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext).Authorize(User, DocId, OAuthSettings.GetSecretIDBase64()))
                {
                    return Unauthorized(new AuthenticationHeaderValue[0]);
                }
                // The index is written first, so the mandatory-field check below sees the new
                // values. mandNr, kanzlei and betriebNr are used only by that check.
                res.Result = CIndexDataHelper.UpdateIndex(DocId, idx, settings.BaseSystemContext);

                DocState state;
                CapIndexCollection.PruefePflichtfelderUD(DocId, settings.BaseSystemContext, mandNr, kanzlei, betriebNr, out state);
                res.DocumentState = state;
            }
            catch (Exception ex)
            {
                // A failure in either the save or the check answers HTTP 500 with the exception. A
                // completed save is not undone if the check fails.
                return InternalServerError(ex);
            }

            retObject.ResultObject = res;

            return Ok(retObject);
        }

        /// <summary>
        /// Builds the input-mask field list for the split rows of a document. It takes the split
        /// fields of the target archive's mask, fills in VAT values from the MWST ini data in
        /// DEF_SYNC, and then either reshapes them by the custom mask's " Splitt" entries or
        /// filters them to the current Fibu.
        /// </summary>
        [HttpGet]
        [Route("GetSplitIndexFieldDefinition/{docUID}")]
        public IHttpActionResult GetSplitIndexFieldDefinition(string docUID)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();

            if (!WebIndexAccess.GetCapIndexAccess(settings.BaseSystemContext).Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[0]);
            }

            List<WFFieldInfo> listeWF_IndexFelder = new List<WFFieldInfo>(); //----- Workflowstatus zum V_

            FeldInfoExt[] erfMaskInfo = new FeldInfoExt[0];

            ObservableResult<FeldInfo[]> retObject = new ObservableResult<FeldInfo[]>(true);

            try
            {
                CDocumentData Dok = null;

                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    Dok = Document.GetById(docUID, con);

                    // The true argument selects the split fields of the mask, in contrast to false
                    // in GetIndexFieldDefinition.
                    erfMaskInfo = FieldHelper.GetFieldsFromMask(Dok.ZIELARO, settings.BaseSystemContext.ConContext.Fibu, true, con);

                    erfMaskInfo = FieldHelper.FillMWSTValuesFromMWSST_INI(erfMaskInfo, settings.BaseSystemContext.Dirs.DEF_SYNC);

                    //Has a CF Mask
                    var CFMask = FieldHelper.GetStaticCustomMaskConfig("StaticCustomMask", settings.BaseSystemContext);

                    if (CFMask != null)
                    {
                        // Only custom mask entries ending in " Splitt" count, in TabIndex order.
                        // Their suffix is removed before the name is translated to an archive
                        // name.
                        var x = CFMask.Fields.Where(c => c.Name.EndsWith(" Splitt")).OrderBy(c => c.TabIndex).ToArray();

                        List<FeldInfoExt> tmpFieldList = new List<FeldInfoExt>();

                        foreach (var item in x)
                        {
                            //take only used fields to save/ update idx

                            var fieldName = item.Name.Replace(" Splitt", "");

                            fieldName = FieldHelper.GetArchivNameFromCustomMaskName(item.Name.Replace(" Splitt", ""));

                            // Unlike the main-index version, the TAG match here is case-sensitive.
                            var tmpField = erfMaskInfo.Where(c => c.TAG == fieldName).FirstOrDefault();

                            if (tmpField == null)
                            {
                                // As in the main mask, an SH entry without its own field widens an
                                // already collected UMSATZ field to its right edge, and unmatched
                                // entries are skipped.
                                if (fieldName == "SH")
                                {
                                    tmpField = tmpFieldList.Where(c => c.Name.ToUpper() == "UMSATZ".ToUpper()).FirstOrDefault();
                                    if (tmpField != null)
                                    {
                                        tmpField.XE = item.XE;
                                    }
                                }

                                continue;
                            }

                            tmpField.ARO = Dok.ZIELARO;

                            // Same geometry rule as the main mask: X scaled by 1.2 minus just
                            // under 2 and truncated, Y unchanged.
                            tmpField.XA = (int)((double)item.XA * 1.2 - 1.99999999999999956);
                            tmpField.XE = (int)((double)item.XE * 1.2 - 1.99999999999999956);
                            tmpField.YA = (int)((double)item.YA * 1.0 - 0);
                            tmpField.YE = (int)((double)item.YE * 1.0 - 0);

                            //replace index with correct arc idx Key
                            if (!string.IsNullOrWhiteSpace(tmpField.ArcIdxKey))
                            {
                                // The tag becomes the archive index key when there is one,
                                // otherwise the entry name without the suffix. No special case for
                                // the VAT amount field exists here.
                                tmpField.TAG = tmpField.ArcIdxKey;
                            }
                            else
                            {
                                tmpField.TAG = item.Name.Replace(" Splitt", "");
                            }

                            //replace name from custom mask
                            tmpField.Name = item.Label;
                            // Both Name and Label take the custom mask label, unlike the main
                            // mask, where Name keeps the custom entry name.
                            tmpField.Label = item.Label;

                            // Every matched split entry is returned, whether or not it is marked
                            // visible.
                            tmpFieldList.Add(tmpField);
                        }

                        erfMaskInfo = tmpFieldList.ToArray();
                    }
                    else
                    {
                        // Without a custom mask, the split fields are filtered to the current
                        // Fibu, with the split flag set.
                        erfMaskInfo = FieldHelper.GetFibuSpecificFields(erfMaskInfo, settings.BaseSystemContext.ConContext.Fibu, true);
                    }
                }

                retObject.ResultObject = erfMaskInfo;
            }
            catch (Exception ex)
            {
                // Any failure while building the list, including a document id with no document,
                // answers HTTP 500 with the exception.
                return InternalServerError(ex);
            }

            return Ok(retObject);
        }
    }
}
