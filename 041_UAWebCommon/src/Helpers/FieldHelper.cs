/*
 * Prepares archive field definitions (FeldInfoExt) for a mask by loading them from a stored mask
 * or a folder, filtering them per FIBU value, and rescaling their coordinates. GetFieldsFromMask
 * scales X, leaves YA as is and lowers YE through GetFieldYEFromType. Appended fields are rescaled
 * either as new copies (GetFieldInfosWithAppended) or in place (ReOrderAppended). Both stack
 * fields with APPENDED_FLAG 1 under the highest standard YE. Several methods change the passed
 * field objects in place, so running a transform twice applies it twice. UpdateDependentFields and
 * GetStaticCustomMaskConfig read the database and disk through a system context.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Web;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Helpers;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement.Archiv.AROFieldFunction;
using Dralalio.UACommon.ExtendedDocIndex;

namespace UAWebCommon.Helpers
{
    public class FieldHelper
    {
        /// <summary>
        /// Takes each field whose EXT_ART is 5204 and whose name is MWST, in any case, and sets its
        /// description list to the values read from the INI path, each with an empty description.
        /// The array is changed in place and returned as is. Fields that don't match keep their
        /// entries.
        /// </summary>
        public static UAManagement.Archiv.FeldInfoExt[] FillMWSTValuesFromMWSST_INI(UAManagement.Archiv.FeldInfoExt[] fields, string sMWST_INI_DATA_PATH)
        {
            var fieldsMWST = fields.Where(c => c.EXT_ART == 5204 && (c.Name.ToUpper() == "MWST")).ToArray();
            var mwstlist = UAManagement.Helpers.CHelpFunctions.GetMWST_List(sMWST_INI_DATA_PATH);

            List<UAManagement.Archiv.DescriptionListItem> lstDescrItems = new List<UAManagement.Archiv.DescriptionListItem>();
            foreach (var item in mwstlist)
            {
                lstDescrItems.Add(new UAManagement.Archiv.DescriptionListItem
                {
                    ListValue = item,
                    LIValueDescription = ""
                });
            }                

            // Each matching field gets its own array, but the item objects inside those arrays are
            // shared between fields.
            foreach (var item in fieldsMWST)
            {
                item.DESCRIPTION_LIST_ENTRIES = lstDescrItems.ToArray();
            }

            return fields;
        }

        /// <summary>
        /// Subtracts 29 from YE for the four EXT_ART values listed and 13 for all others. The
        /// result is written back into fieldInfo.YE and also returned, so a second call subtracts
        /// again. Example: YE 100 with EXT_ART 2604 becomes 71; with any other type it becomes 87.
        /// </summary>
        public static int GetFieldYEFromType(FeldInfo fieldInfo)
        {
            var FieldType = (int)(fieldInfo.EXT_ART);
            switch (FieldType)
            {
                case 2504:
                case 2604:
                case 2904:
                case 3004:
                    // Multiplying by 1 and subtracting 0 leave the value unchanged; only the cast
                    // and the offset have an effect.
                    return fieldInfo.YE = (int)(fieldInfo.YE * 1 - 0) - 29;

                default:
                    return fieldInfo.YE = (int)(fieldInfo.YE * 1 - 0) - 13;
            }
        }

        
        /// <summary>
        /// Builds new FeldInfoExt objects only for the folder's appended fields, those whose
        /// Appended_Flag is not 0, copying their properties from the field descriptions and scaling
        /// their coordinates. Standard entries of the description list are skipped, so the result
        /// holds appended fields alone. standardFields is only read to find the highest standard
        /// YE.
        /// </summary>
        public static List<UAManagement.Archiv.FeldInfoExt> GetFieldInfosWithAppended(FeldInfoExt[] standardFields, String sARO, String sConnStr)
        {
            List<UAManagement.Archiv.FeldInfoExt> lstFields = new List<UAManagement.Archiv.FeldInfoExt>();
            List<Feldbeschreibung> lstAppendedTmp = CAROFieldHelpers.GetFildsDescriptionListSorted(sARO, sConnStr, false, CAROFieldHelpers.FieldSelectType.StandardAndAppended).ToList();

            // maxYE becomes the highest YE among fields with APPENDED_FLAG 0, divided back by
            // scaleFactor and truncated; the calculation throws when there is no such field.
            // Example: a highest YE of 600 gives maxYE 500, which is multiplied by 1.2 again below
            // into an offset of 600.
            int maxYE = 0;
            double scaleFactor = 1.2;

            //hoechsten normalen YE Wert ermitteln, anhängige kommen darauf
            maxYE = (int)((standardFields.Where(y => y.APPENDED_FLAG == 0).Select(x => x.YE).Max()) / scaleFactor + 0);

            foreach (Feldbeschreibung feld in lstAppendedTmp)
            {
                if (feld.Appended_Flag != 0)
                {
                    FeldInfoExt fieldInfoExt = new FeldInfoExt();
                    fieldInfoExt.APPENDED_FLAG = feld.Appended_Flag;
                    fieldInfoExt.ARO = sARO;

                    fieldInfoExt.ART = feld.art;
                    fieldInfoExt.BESCHREIBUNG = feld.szBeschreibung;
                    fieldInfoExt.DBPWD = feld.szDBpwd;
                    fieldInfoExt.DBUSER = feld.szDBUser;

                    fieldInfoExt.DESCRIPTION_LIST_ENTRIES = feld.DescriptionListItems;
                    fieldInfoExt.EXT_ART = feld.ExtArt;

                    fieldInfoExt.Id = feld.ID;
                    fieldInfoExt.INDEX_BEZ = feld.InternName;
                    fieldInfoExt.INFO = feld.szInfo;
                    fieldInfoExt.Name = feld.szName;
                    fieldInfoExt.Label = feld.szName;
                    fieldInfoExt.ArcIdxKey = feld.szName;
                    fieldInfoExt.TAG = feld.szName;

                    fieldInfoExt.Dependants = feld.Dependants;
                    fieldInfoExt.DependentOn = feld.DependentOn;

                    fieldInfoExt.bIsMuss = feld.bIsMuss;
                    fieldInfoExt.bIsOCR = feld.bIsOCR;
                    fieldInfoExt.bOhneNullen = feld.bOhneNullen;

                    // X values are scaled by 1.2, reduced by just under 2 and then truncated, so
                    // xa 100 becomes 118.
                    fieldInfoExt.XA = (int)(feld.xa * 1.2 - 1.9999999999999996);
                    fieldInfoExt.XE = (int)(feld.xe * 1.2 - 1.9999999999999996);

                    if (fieldInfoExt.APPENDED_FLAG == 1)   //APPENDED_FLAG:  1 = Platz im Dokumentenbild, 2 = Platz im Erfassungsformular
                    {
                        // Fields with flag 1 are shifted down by the standard-field offset: with
                        // maxYE 500 and ya 10, YA becomes 12 + 600 = 612.
                        fieldInfoExt.YA = (int)(feld.ya * scaleFactor - 0) + (int)(maxYE * scaleFactor - 0);
                        fieldInfoExt.YE = (int)(feld.ye * scaleFactor - 0) + (int)(maxYE * scaleFactor - 0);
                    }
                    else
                    {
                        // Other flag values only scale Y, with no offset. EXT_ART 5204 also loses
                        // 13 on YE, so ye 50 becomes 60 - 13 = 47.
                        fieldInfoExt.YA = (int)(feld.ya * scaleFactor - 0);

                        if (fieldInfoExt.EXT_ART == 5204)
                        {
                            fieldInfoExt.YE = (int)(feld.ye * scaleFactor - 0) - 13;
                        }
                        else
                        {
                            fieldInfoExt.YE = (int)(feld.ye * scaleFactor - 0);
                        }
                    }

                    lstFields.Add(fieldInfoExt);
                }
            }
            return lstFields;
        }

        /// <summary>
        /// Method, that returns the fields of the input field collection
        /// that apply to the given fibu system
        /// </summary>
        public static FeldInfoExt[] GetFibuSpecificFields(FeldInfoExt[] fields, FIBU fibu, bool bIsSplit = false)
        {
            List<FeldInfoExt> returnFields = new List<FeldInfoExt>();

            foreach (FeldInfoExt field in fields)
            {
                // Names containing SYS_STRING_ or SYS_DATUM_, matched case-sensitively, are
                // dropped for every FIBU value, NONE included.
                if (field.Name.Contains("SYS_STRING_") == true || field.Name.Contains("SYS_DATUM_") == true)
                {
                    continue;
                }

                switch (fibu)
                {
                    case FIBU.DATEV:
                        {
                            // For DATEV, a field whose name matches the listed terms is kept only
                            // when APPENDED_FLAG is 1. Netto is matched case-sensitively and the
                            // other terms after upper-casing, so a field named MwSt-Betrag 1
                            // counts as a match.
                            if (!(field.Name.Contains("Netto") ||
                              field.Name.ToUpper().Contains("SK-%") ||
                              field.Name.ToUpper().Contains("SKONTOABZUG") ||
                              field.Name.ToUpper().Contains("SK-T") ||
                              field.Name.ToUpper().Contains("SK-FRIST") ||
                              field.Name.ToUpper().Contains("MWST-BETRAG 1") ||
                              field.Name.ToUpper().Contains("N-T")))
                            {
                                // In split mode, non-matching fields whose names contain Belegfeld
                                // 1, Datum or Konto (case-sensitive) are dropped whatever their
                                // APPENDED_FLAG.
                                if (bIsSplit == true && (field.Name.Contains("Belegfeld 1") || field.Name.Contains("Datum") || field.Name.Contains("Konto")))
                                { continue; }

                                returnFields.Add(field);
                            }
                            else
                            {
                                if (field.APPENDED_FLAG == 1)
                                {
                                    returnFields.Add(field);
                                }
                            }
                        }
                        break;
                    case FIBU.DORRINEX:
                        {
                            // DORRINEX follows exactly the same rules as DATEV.
                            if (!(field.Name.Contains("Netto") ||
                              field.Name.ToUpper().Contains("SK-%") ||
                              field.Name.ToUpper().Contains("SKONTOABZUG") ||
                              field.Name.ToUpper().Contains("SK-T") ||
                              field.Name.ToUpper().Contains("SK-FRIST") ||
                              field.Name.ToUpper().Contains("MWST-BETRAG 1") ||
                              field.Name.ToUpper().Contains("N-T")))
                            {
                                if (bIsSplit == true && (field.Name.Contains("Belegfeld 1") ||
                                    field.Name.Contains("Datum") || field.Name.Contains("Konto")))
                                { continue; }

                                returnFields.Add(field);
                            }
                            else
                            {
                                if (field.APPENDED_FLAG == 1)
                                {
                                    returnFields.Add(field);
                                }
                            }
                        }
                        break;
                    case FIBU.NONE:
                        {
                            returnFields.Add(field);
                        }
                        break;
                    
                    case FIBU.SAGE50SHARED:
                    case FIBU.WACHSHARED:
                    case FIBU.GENERICRECHNUNG:
                    case FIBU.WAC:
                    case FIBU.GENERICRECHNUNGSPLIT:
                        {
                            // For these five values, matching names are dropped even when
                            // appended, the reverse of the DATEV branch.
                            if (field.Name.Contains("Netto") ||
                              field.Name.ToUpper().Contains("SK-%") ||
                              field.Name.ToUpper().Contains("SKONTOABZUG") ||
                              field.Name.ToUpper().Contains("SK-T") ||
                              field.Name.ToUpper().Contains("SK-FRIST") ||
                              field.Name.ToUpper().Contains("MWST-BETRAG 1") ||
                              field.Name.ToUpper().Contains("N-T"))
                            {
                                continue;
                            }

                            // Here split-mode names survive only as fields with APPENDED_FLAG 1.
                            if (bIsSplit == true && (field.Name.Contains("Belegfeld 1") ||
                                    field.Name.Contains("Datum") || field.Name.Contains("Konto")))
                            {
                                if (field.APPENDED_FLAG == 1)
                                {
                                    returnFields.Add(field);
                                }
                                continue;
                            }

                            returnFields.Add(field);
                        }
                        break;

                    // STANDARD and any FIBU value not listed keep every field, as NONE does.
                    case FIBU.STANDARD:
                    default:
                        {
                            returnFields.Add(field);
                        }
                        break;
                }

            }
            return returnFields.ToArray();
        }

        /// <summary>
        /// Maps the single mask name MWST-BETRAG1, in any case, to the archive name MwSt-Betrag 1
        /// and returns every other name unchanged in its original case. A null name throws at
        /// ToUpper.
        /// </summary>
        public static string GetArchivNameFromCustomMaskName(string sName)
        {
            string sNameTmp = sName.ToUpper();

            switch (sNameTmp)
            {
                case "MWST-BETRAG1":
                    sName = "MwSt-Betrag 1";
                    break;

                default:
                    break;
            }

            return sName;
        }




        /// <summary>
        /// Applies to the appended fields already in the array, in place, the same X scaling and Y
        /// placement that GetFieldInfosWithAppended gives new copies, then returns the same array.
        /// Standard fields are left untouched, and calling it twice scales the appended ones twice.
        /// It throws when the array has no field with APPENDED_FLAG 0.
        /// </summary>
        public static FeldInfoExt[] ReOrderAppended(FeldInfoExt[] fieldInfoArrOrdered)
        {
            int maxYE = 0;
            double scaleFactor = 1.2;

            //hoechsten normalen YE Wert ermitteln, anhängige kommen darauf
            maxYE = (int)((fieldInfoArrOrdered.Where(y => y.APPENDED_FLAG == 0).Select(x => x.YE).Max()) / scaleFactor + 0);

            foreach (var fieldInfoExt in fieldInfoArrOrdered)
            {
                if (fieldInfoExt.APPENDED_FLAG != 0)
                {            
                    fieldInfoExt.XA = (int)(fieldInfoExt.XA * 1.2 - 1.9999999999999996);
                    fieldInfoExt.XE = (int)(fieldInfoExt.XE * 1.2 - 1.9999999999999996);

                    if (fieldInfoExt.APPENDED_FLAG == 1)   //APPENDED_FLAG:  1 = Platz im Dokumentenbild, 2 = Platz im Erfassungsformular
                    {
                        // With flag 1, YA and YE are scaled and then offset by maxYE scaled back
                        // up, as traced in GetFieldInfosWithAppended.
                        fieldInfoExt.YA = (int)(fieldInfoExt.YA * scaleFactor - 0) + (int)(maxYE * scaleFactor - 0);
                        fieldInfoExt.YE = (int)(fieldInfoExt.YE * scaleFactor - 0) + (int)(maxYE * scaleFactor - 0);
                    }
                    else
                    {
                        fieldInfoExt.YA = (int)(fieldInfoExt.YA * scaleFactor - 0);

                        if (fieldInfoExt.EXT_ART == 5204)
                        {
                            fieldInfoExt.YE = (int)(fieldInfoExt.YE * scaleFactor - 0) - 13;
                        }
                        else
                        {
                            fieldInfoExt.YE = (int)(fieldInfoExt.YE * scaleFactor - 0);
                        }
                    }
                }
            }
            return fieldInfoArrOrdered;
        }

        /// <summary>
        /// Completes a document index with default values and returns the result. It loads the
        /// folder's field descriptions, builds the document's CapIndexCollection and places the
        /// values from kvpDocIndex into it. It then hands it to
        /// CCapUDDocument.CompleteIndexWithDefaultValues and returns the resulting pairs. Any
        /// exception yields an empty array instead.
        /// </summary>
        public static StringKeyValuePaarInfo[] UpdateDependentFields(string sARO, string docUID, StringKeyValuePaarInfo[] kvpDocIndex, CBaseSystemContext baseContext, FieldInputMaskConfig customMaskConfig)
        {
            StringKeyValuePaarInfo[] kvpResultInfo = new StringKeyValuePaarInfo[0];

            try
            {
                List<Feldbeschreibung> lstFields = CAROFieldHelpers.GetFildsDescriptionListSorted(sARO, baseContext.ConContext.ConnStrUD, false, CAROFieldHelpers.FieldSelectType.StandardAndAppended);

                using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
                {
                    con.Open();

                    CapIndexCollection docIndexComplete = new CapIndexCollection(baseContext, docUID, false, false, false, false, false, true, true, true, false);
                    DateTime? capDocDate;

                    // The creation date of the file behind the document's first page is passed to
                    // the completion. If the page or file can't be loaded, null is passed and the
                    // completion still runs.
                    try
                    {
                        PageInfo firstPage = Page.GetFirstPageByHeftID(docUID, con);
                        CFileItem capDoc = CFileItem.LoadData(baseContext, firstPage.SYS_ID, DOK_ART.DOC, con);
                        capDocDate = capDoc.Data.ERSTELLT;
                    }
                    catch (Exception) { capDocDate = null; }

                    // The incoming key/value pairs are placed into the loaded index before the
                    // completion step runs on it.
                    docIndexComplete.DocIndex.SetInfoData(kvpDocIndex);
                    Dralalio.UACommonUD.CCapUDDocument.CompleteIndexWithDefaultValues(sARO, capDocDate,
                        docIndexComplete, (int)baseContext.ConContext.Fibu, lstFields.ToArray(), con, customMaskConfig);

                    kvpResultInfo = docIndexComplete.DocIndex.GetInfoData();
                }
            }
            catch(Exception)
            {
                return kvpResultInfo;
            }

            return kvpResultInfo;
        }

        /// <summary>
        /// Looks up the mask file name stored under sStaticCustomMaskName in SYSPARA_ and loads the
        /// configuration from that file. It prefers the DEF_SYNC directory when that is set and
        /// exists, else DEF_DATA. It returns null when no file exists at the chosen path; the other
        /// directory is not tried.
        /// </summary>
        public static FieldInputMaskConfig GetStaticCustomMaskConfig(string sStaticCustomMaskName,
            CBaseSystemContext baseSystemContext)
        {
            string maskName = SystemContextVarHelper.GetCHAR_WERTFromKey(sStaticCustomMaskName, baseSystemContext.ConContext.ConnStrUD);

            FieldInputMaskConfig maskConfigFromDB = null;
            string sDataPath = String.Empty;
            if (!String.IsNullOrEmpty(baseSystemContext.Dirs.DEF_SYNC) &&
                System.IO.Directory.Exists(baseSystemContext.Dirs.DEF_SYNC))
            {
                sDataPath = System.IO.Path.Combine(baseSystemContext.Dirs.DEF_SYNC, maskName);
            }
            else
            {
                sDataPath = System.IO.Path.Combine(baseSystemContext.Dirs.DEF_DATA, maskName);
            }

            if (System.IO.File.Exists(sDataPath))
            {
                maskConfigFromDB = Feld.GetFieldInputMaskConfigData(sDataPath);
            }

            return maskConfigFromDB;
        }

        /// <summary>
        /// Only DATEV, DORRINEX and WAC have mask names. For an invoice folder, any other fibu
        /// throws. Non-invoice folders load fields by folder, and only when not split; otherwise
        /// the result is null.
        /// </summary>
        public static FeldInfoExt[] GetFieldsFromMask(string sARO, FIBU fibu, bool bIsSplit, OdbcConnection con)
        {
            // Stays null when an invoice folder's mask is not found, or when a non-invoice folder
            // is in split mode or has no fields.
            FeldInfoExt[] arrtmpFieldInfoExtOrdered = null;

            string sMaskName = "";

            // Split mode picks the split variant of the mask name; SAGE50SHARED, WACHSHARED, NONE,
            // STANDARD and unlisted values leave the name empty.
            switch (fibu)
            {
                case FIBU.DATEV:
                    if (bIsSplit == true)
                    {
                        sMaskName = "DatevSplit";
                    }
                    else
                    {
                        sMaskName = "DATEV";
                    }
                    break;

                case FIBU.DORRINEX:
                    if (bIsSplit == true)
                    {
                        sMaskName = "DorrinexSplit";
                    }
                    else
                    {
                        sMaskName = "Dorrinex";
                    }
                    break;

                case FIBU.NONE:
                    sMaskName = "";
                    break;
                case FIBU.SAGE50SHARED:
                    break;
                case FIBU.WACHSHARED:
                    break;
                case FIBU.WAC:
                    if (bIsSplit == true)
                    {
                        sMaskName = "WACSplit";
                    }
                    else
                    {
                        sMaskName = "WAC";
                    }

                    break;
                case FIBU.STANDARD:
                default:
                    break;
            }

            bool isRechAro = Ordner.IsSystemRechnungsordner(sARO);

            if (isRechAro)
            {
                if (string.IsNullOrWhiteSpace(sMaskName))
                {
                    throw new Exception("Method: FieldHelper.GetFieldsFromMask Maske nicht gesetzt!");
                }

                UAManagement.Archiv.ErfMaskeInfo oMaskeInfo;
                UAManagement.Archiv.ErfMaske.GetByName(sMaskName, con, out oMaskeInfo, true, 1);

                if (oMaskeInfo != null)
                {
                    foreach (var fieldInfoExt in oMaskeInfo.Felder)
                    {
                        // MWST-BETRAG1 in any case gets the archive TAG MwSt-Betrag 1, matching
                        // GetArchivNameFromCustomMaskName. Other fields keep a TAG that is set, or
                        // fall back to their Name.
                        if (fieldInfoExt.Name.ToUpper() == "MWST-BETRAG1")
                        {
                            fieldInfoExt.TAG = "MwSt-Betrag 1";
                        }
                        else if (String.IsNullOrWhiteSpace(fieldInfoExt.TAG))
                        {
                            fieldInfoExt.TAG = fieldInfoExt.Name;
                        }

                        fieldInfoExt.ARO = sARO;

                        // X values are scaled as in GetFieldInfosWithAppended. YA stays as it is,
                        // and YE is lowered by GetFieldYEFromType, which also writes the value
                        // itself.
                        fieldInfoExt.XA = (int)(fieldInfoExt.XA * 1.2 - 1.9999999999999996);
                        fieldInfoExt.XE = (int)(fieldInfoExt.XE * 1.2 - 1.9999999999999996);
                        fieldInfoExt.YA = (int)(fieldInfoExt.YA * 1 - 0);
                        fieldInfoExt.YE = FieldHelper.GetFieldYEFromType(fieldInfoExt);
                    }


                    arrtmpFieldInfoExtOrdered = Feld.OrderByMaskPositionExt(oMaskeInfo.Felder);
                }
            }
            else
            {
                if (bIsSplit == false)
                {
                    // Non-invoice folders take all folder fields, ordered but without any
                    // coordinate changes.
                    FeldInfo[] arrFields = Feld.GetByOrdner(sARO, con, false, false);

                    if (arrFields != null && arrFields.Length > 0)
                    {
                        arrtmpFieldInfoExtOrdered = Feld.OrderByMaskPositionExt(arrFields);
                    }
                }
            }

            // For any FIBU other than NONE, the first field tagged WKZ, in any case, is retagged
            // Währung; only that first match changes.
            if (fibu != FIBU.NONE && arrtmpFieldInfoExtOrdered != null)
            {
                FeldInfoExt fieldInfoExtWkz = Array.Find(arrtmpFieldInfoExtOrdered, feld => (feld.TAG.ToUpper() == "WKZ"));

                if (fieldInfoExtWkz != null)
                {
                    fieldInfoExtWkz.TAG = "Währung";
                }
            }

            return arrtmpFieldInfoExtOrdered;
        }


        /// <summary>
        /// Returns a new array that starts with a generated SYS_PRUEF_PRJ_NAME field at Y 0 to 25,
        /// followed by the given fields moved down by newBase. Fields with APPENDED_FLAG 1 are left
        /// out unless appendedInMask is true. The kept objects are changed in place, so YA 40 with
        /// newBase 30 becomes 70 in the caller's array as well.
        /// </summary>
        public static FeldInfoExt[] AddProjectNumberField(int newBase, FeldInfoExt[] fields, bool appendedInMask)
        {
            string sPrfPrjName = "SYS_PRUEF_PRJ_NAME";
            FeldInfoExt prfPrjName = new FeldInfoExt();

            prfPrjName.TAG = sPrfPrjName;
            prfPrjName.Label = "Projektzuordnung";
            prfPrjName.Name = sPrfPrjName;
            prfPrjName.XA = 10;
            prfPrjName.YA = 0;
            prfPrjName.XE = 275;
            prfPrjName.YE = 25;
            prfPrjName.EXT_ART = 6666;

            List<FeldInfoExt> returnFields = new List<FeldInfoExt>();
            returnFields.Add(prfPrjName);

            foreach (var fieldInfoExt in fields)
            {
                if (appendedInMask || fieldInfoExt.APPENDED_FLAG != 1)
                {
                    fieldInfoExt.YA += newBase;
                    fieldInfoExt.YE += newBase;
                    returnFields.Add(fieldInfoExt);
                }
            }

            return returnFields.ToArray();
        }
    }
}
