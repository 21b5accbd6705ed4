/*
 * Builds the archived view of one document, identified by its UID and used as HEFT_ID in the
 * booking tables. GetDocUDIndex looks up the archive index through GetIdx, which is filtered by
 * the user's abbreviation unless the workflow rule lifts that filter. It then copies the archived
 * main booking row and its split rows into a UDDocIndex and mirrors selected values into its index
 * fields. The GetDocument overloads get the index from GetDocIndex, load the pages through
 * LoadDocPages, turn its numeric codes into ARC_ACCESS_STATE results and write an .ix2 index file
 * per page. Every archive call first needs a successful registration (SuccessfullRegistered). The
 * class-level conn field is opened lazily by GetDocUDIndex and closed again before it returns.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

using System.ServiceModel;
using System.ServiceProcess;
using System.IO;
using System.Management;
using System.IdentityModel.Tokens;
using System.ServiceModel.Security;

using common_cs;

using System.Runtime.Serialization.Json;
using Newtonsoft.Json.Linq;
using Dralalio.Context;
using Dralalio.DB.dSTableAdapters;
using Dralalio.DB;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using UAManagement;
using Dralalio.UAAnnotations;
using Infragistics.Win.UltraWinGrid;
using Dralalio.DB.dSBewegungsDatenTableAdapters;


namespace Dralalio.Common
{
    /// <summary>
    /// Das Archiv ist dafür verantwortlich, dass bei Bedarf Zugriff auf das Archiv erzwungen wird.
    /// </summary>
    public partial class Archive : common_cs.CapContext, SDKArchiveClient
    {
        /// <summary>
        /// Liefert den DocIndex zur Dokumenten-UID
        /// <example>
        /// Var myArchive = this.SystemContext.Archive;
        /// var docIndex = myArchive.GetDocIndex("123");
        /// // docIndex ist der index zur Heftung mit der Users.Heft_ID = 123
        /// </example>
        /// </summary>
        /// <param name="docUID"></param>
        /// <returns></returns>
        public UDDocIndex GetDocUDIndex(string docUID)
        {
            // Unlike the GetDocument overloads, this method reports a missing registration only by
            // returning null. A caller cannot tell that apart from an empty UID or an index that
            // was not found.
            if (!SuccessfullRegistered)
                return null;
            // A null or empty UID returns before any connection is opened, so conn is left exactly
            // as it was.
            if (docUID == null || docUID == "")
                return null;
            //Datenbankverbindung starten
            if (conn != null)
            {
                // The conn field outlives a single call; a connection left over from an earlier
                // call is reopened here only if it is not already open.
                if (conn.State != ConnectionState.Open)
                    conn.Open();
            }
            else
            {
                // On first use the field is created from the UD connection string and kept for
                // later calls; the close at the end of the method does not discard it.
                conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }
            // Both stay null if GetIdx finds nothing, and then the method returns null without
            // touching the booking tables.
            UDDocIndex udopIdx = null;
            UADocIndex opIdx = null;
            // With the ShowArchivedOnlyAllowed flag set, a user who has workflow archive research
            // access for this document gets a lookup without the abbreviation filter. Any other
            // user is filtered by StrKuerzel.
            if (_UserContext.Data.SystemContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.ShowArchivedOnlyAllowed))
            {
                var workflowManager = new WorkflowManager(_UserContext.Data.SystemContext);
                // The access check runs on the shared conn, which was opened just above, so it
                // must come after the connection setup.
                if (workflowManager.HasWorkflowArchivRechercheAccess(_UserContext.Data.StrKuerzel, docUID, conn))
                {
                    opIdx = GetIdx(docUID, null, conn);
                }
                else
                {
                    opIdx = GetIdx(docUID, _UserContext.Data.StrKuerzel, conn);
                }
            }
            else
            {
                // Without the flag the lookup is always restricted to the current user's
                // abbreviation.
                opIdx = GetIdx(docUID, _UserContext.Data.StrKuerzel, conn);
            }
            // Booking data is added only to an index that exists. With no index found, udopIdx
            // stays null and is returned at the end.
            if (opIdx != null)
            {
                // Fields from the archive index go in first. Every later mirror step checks
                // ContainsKey, so an index value already present is never overwritten by a value
                // derived from the booking row.
                udopIdx = new UDDocIndex(_SystemContext);
                udopIdx.DocUID = opIdx.DocUID;
                foreach (KeyValuePair<string, string> item in opIdx.IndexFields)
                {
                    udopIdx.SetIndexField(item.Key, item.Value);
                }
                dSBewegungsDaten.SYS_BU_MAIN_ARCDataTable dtm = new dSBewegungsDaten.SYS_BU_MAIN_ARCDataTable();
                SYS_BU_MAIN_ARCTableAdapter tam = new SYS_BU_MAIN_ARCTableAdapter();
                dSBewegungsDaten.SYS_BU_SPLIT_ARCDataTable dts = new dSBewegungsDaten.SYS_BU_SPLIT_ARCDataTable();
                SYS_BU_SPLIT_ARCTableAdapter tas = new SYS_BU_SPLIT_ARCTableAdapter();
                // dr is the main booking row held by udopIdx. Everything below writes into it, so
                // the returned index carries the archived booking values.
                dSBewegungsDaten.SYS_BU_MAINRow dr = udopIdx.Sys_bu_MainRow;
                // A null BELEGDATUM is stored as this placeholder date instead of DB-null.
                // FAELLIGKEIT, EING_DATUM, SK_FRIST and LEISTUNGSDATUM use the same date when
                // null.
                DateTime dt = new DateTime(1900, 1, 1);
                // The archive rows are read over a separate connection from conn. It is disposed
                // when the using block ends, including on the early return below.
                using (OdbcConnection mainConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    mainConn.Open();
                    tam.Connection = mainConn;
                    // Loads the archived main rows whose HEFT_ID equals the document UID.
                    tam.FillByHEFT_ID(dtm, docUID);
                    // If no archived booking exists, the index is returned with only the copied
                    // index fields, and the main row keeps whatever values it had.
                    if (dtm.Rows.Count == 0)
                    {
                        conn.Close();
                        return udopIdx;
                    }
                    // Only the first matching row is used; any further rows with the same HEFT_ID
                    // are ignored.
                    dSBewegungsDaten.SYS_BU_MAIN_ARCRow drArc = dtm.Rows[0] as dSBewegungsDaten.SYS_BU_MAIN_ARCRow;
                    if (drArc.IsBELEGDATUMNull())
                        dr.BELEGDATUM = dt;
                    else
                    {
                        dr.BELEGDATUM = drArc.BELEGDATUM;
                        string strBelegdatum = CHelpers.NormDate(drArc.BELEGDATUM);
                    }

                    dr.BELEGFELD1 = drArc.BELEGFELD1;//belegnr-----

                    dr.BELEGFELD2 = drArc.BELEGFELD2;

                    dr.BRUTTO = drArc.BRUTTO;
                    dr.BUTEXT = drArc.BUTEXT;

                    if (drArc.IsFAELLIGKEITNull())
                    {
                        dr.FAELLIGKEIT = new DateTime(1900, 1, 1);
                    }
                    else
                    {
                        dr.FAELLIGKEIT = drArc.FAELLIGKEIT;
                    }

                    dr.GKONTO = drArc.GKONTO;
                    dr.KONTO = drArc.KONTO;
                    dr.KOST1 = drArc.KOST1;
                    dr.KOST2 = drArc.KOST2;
                    dr.KOSTMENGE = drArc.KOSTMENGE;
                    dr.MWST = drArc.MWST;

                    // Amounts are mirrored into an index field only when three things hold: the
                    // value is non-zero, the column has an entry in DicDBColIndexZuordnungMain,
                    // and the mapped index field is not set yet. A zero amount or an unmapped
                    // column leaves the index untouched.
                    if (dr.MWST != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("MWST")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["MWST"]))
                    {
                        var z = _SystemContext.Data.DicDBColIndexZuordnungMain["MWST"];
                        // The format depends on the mapped field name. For MWST_INT the rate is
                        // written with one decimal in the configured culture, for example 19
                        // becomes "19,0" under a German culture. Any other name gets the rate
                        // times ten, truncated to an integer: 7.5 becomes "75" and 19 becomes
                        // "190".
                        if (z == "MWST_INT")
                            udopIdx.IndexFields[z] = dr.MWST.ToString("F01", _SystemContext.Data.CurrentCultureInfo);
                        else
                            udopIdx.IndexFields[z] = ((int)Math.Truncate(dr.MWST * 10)).ToString();
                    }

                    dr.NETTO = drArc.NETTO;

                    if (dr.NETTO != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("NETTO")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["NETTO"]))
                    {
                        // NETTO is written with two decimals and no group separators in the
                        // configured culture, for example 1234.5 becomes "1234,50" under a German
                        // culture and "1234.50" under an English one.
                        udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["NETTO"]] = dr.NETTO.ToString("F02", _SystemContext.Data.CurrentCultureInfo);
                    }

                    dr.SH = drArc.SH;
                    dr.SL_BU = drArc.SL_BU;
                    dr.UST_ID = drArc.UST_ID;
                    dr.WKZ = drArc.WKZ;
                    dr.BELEGART = drArc.BELEGART;
                    dr.SA = drArc.SA;
                    dr.BKZ = drArc.BKZ;

                    // The entry date gets the placeholder date when null but is never mirrored
                    // into the index fields.
                    if (drArc.IsEING_DATUMNull())
                        dr.EING_DATUM = new DateTime(1900, 1, 1);
                    else
                    {
                        dr.EING_DATUM = drArc.EING_DATUM;
                    }
                    dr.MW1 = drArc.MW1;
                    dr.MWST_BETRAG_1 = drArc.MWST_BETRAG_1;
                    // MWST_BETRAG_1 follows the same rule as NETTO. MWST_BETRAG_2 below is copied
                    // into the row only.
                    if (dr.MWST_BETRAG_1 != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("MWST_BETRAG_1")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["MWST_BETRAG_1"]))
                    {
                        udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["MWST_BETRAG_1"]] = dr.MWST_BETRAG_1.ToString("F02", _SystemContext.Data.CurrentCultureInfo);
                    }
                    dr.MW2 = drArc.MW2;
                    dr.MWST_BETRAG_2 = drArc.MWST_BETRAG_2;
                    dr.KST = drArc.KST;
                    dr.KTR = drArc.KTR;
                    dr.ZKZ = drArc.ZKZ;
                    dr.N_T = drArc.N_T;
                    // N_T, and SK_T further down, use plain ToString() without the configured
                    // culture, so their text follows the current thread culture.
                    if (dr.N_T != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("N_T")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["N_T"]))
                    {
                        udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["N_T"]] = dr.N_T.ToString();
                    }
                    dr.SK_PERCENT = drArc.SK_PERCENT;
                    // The cash discount percentage and amount both use the two-decimal culture
                    // format, under their own mapping keys.
                    if (dr.SK_PERCENT != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SK_PERCENT")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SK_PERCENT"]))
                    {
                        udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SK_PERCENT"]] = dr.SK_PERCENT.ToString("F02", _SystemContext.Data.CurrentCultureInfo);
                    }
                    dr.SK_SKONTOABZUG = drArc.SK_SKONTOABZUG;
                    if (dr.SK_SKONTOABZUG != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SK_SKONTOABZUG")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SK_SKONTOABZUG"]))
                    {
                        udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SK_SKONTOABZUG"]] = dr.SK_SKONTOABZUG.ToString("F02", _SystemContext.Data.CurrentCultureInfo);
                    }
                    dr.SK_T = drArc.SK_T;
                    if (dr.SK_T != 0 && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SK_T")
                        && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SK_T"]))
                    {
                        udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SK_T"]] = dr.SK_T.ToString();
                    }
                    dr.RA = drArc.RA;
                    dr.BLZ = drArc.BLZ;
                    dr.BANKKONTO = drArc.BANKKONTO;
                    dr.VERWENDUNGSZWECK = drArc.VERWENDUNGSZWECK;
                    // The discount deadline is mirrored only when it is not null and NormDate
                    // returns a non-empty string. The placeholder date set for null is never
                    // written to the index.
                    if (drArc.IsSK_FRISTNull())
                        dr.SK_FRIST = new DateTime(1900, 1, 1);
                    else
                    {
                        dr.SK_FRIST = drArc.SK_FRIST;
                        string strDatum = CHelpers.NormDate(drArc.SK_FRIST);
                        if (!string.IsNullOrEmpty(strDatum) && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SK_FRIST")
                            && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SK_FRIST"]))
                        {
                            udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SK_FRIST"]] = strDatum;
                        }
                    }
                    dr.AUFTR_NR_ = drArc.AUFTR_NR_;
                    dr.UKNR = drArc.UKNR;
                    // UKNR goes in under the fixed key "UKNR" and bypasses the mapping dictionary.
                    // Because the test is greater than -1, a value of 0 is mirrored, unlike the
                    // zero amounts above.
                    if (dr.UKNR > -1 && !udopIdx.IndexFields.ContainsKey("UKNR"))
                    {
                        udopIdx.IndexFields["UKNR"] = dr.UKNR.ToString();
                    }
                    dr.KONTO_BEZ_ = drArc.KONTO_BEZ_;
                    // The four description fields use fixed index keys that contain spaces and
                    // dots, such as "Konto Bez.", rather than mapped names. Empty or null
                    // descriptions are not mirrored.
                    if (!udopIdx.IndexFields.ContainsKey("Konto Bez.") && !string.IsNullOrEmpty(dr.KONTO_BEZ_))
                    {
                        udopIdx.IndexFields["Konto Bez."] = dr.KONTO_BEZ_;
                    }
                    dr.GKONTO_BEZ_ = drArc.GKONTO_BEZ_;
                    if (!udopIdx.IndexFields.ContainsKey("GKonto Bez.") && !string.IsNullOrEmpty(dr.GKONTO_BEZ_))
                    {
                        udopIdx.IndexFields["GKonto Bez."] = dr.GKONTO_BEZ_;
                    }
                    dr.KOST_1_BEZ_ = drArc.KOST_1_BEZ_;
                    if (!udopIdx.IndexFields.ContainsKey("Kost 1 Bez.") && !string.IsNullOrEmpty(dr.KOST_1_BEZ_))
                    {
                        udopIdx.IndexFields["Kost 1 Bez."] = dr.KOST_1_BEZ_;
                    }
                    dr.KOST_2_BEZ_ = drArc.KOST_2_BEZ_;
                    if (!udopIdx.IndexFields.ContainsKey("Kost 2 Bez.") && !string.IsNullOrEmpty(dr.KOST_2_BEZ_))
                    {
                        udopIdx.IndexFields["Kost 2 Bez."] = dr.KOST_2_BEZ_;
                    }
                    // Each SYS_STRING column is copied only when it is not DB-null, so dr keeps
                    // its previous value otherwise. A non-empty value is mirrored under the
                    // column's own name as the key.
                    if (!drArc.IsSYS_STRING_01Null())
                    {
                        dr.SYS_STRING_01 = drArc.SYS_STRING_01;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_01) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_01"))
                            udopIdx.IndexFields["SYS_STRING_01"] = dr.SYS_STRING_01;
                    }
                    if (!drArc.IsSYS_STRING_02Null())
                    {
                        dr.SYS_STRING_02 = drArc.SYS_STRING_02;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_02) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_02"))
                            udopIdx.IndexFields["SYS_STRING_02"] = dr.SYS_STRING_02;
                    }
                    if (!drArc.IsSYS_STRING_03Null())
                    {
                        dr.SYS_STRING_03 = drArc.SYS_STRING_03;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_03) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_03"))
                            udopIdx.IndexFields["SYS_STRING_03"] = dr.SYS_STRING_03;
                    }
                    if (!drArc.IsSYS_STRING_04Null())
                    {
                        dr.SYS_STRING_04 = drArc.SYS_STRING_04;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_04) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_04"))
                            udopIdx.IndexFields["SYS_STRING_04"] = dr.SYS_STRING_04;
                    }
                    if (!drArc.IsSYS_STRING_05Null() && !udopIdx.IndexFields.ContainsKey("SYS_STRING_05"))
                    {
                        dr.SYS_STRING_05 = drArc.SYS_STRING_05;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_05) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_05"))
                            udopIdx.IndexFields["SYS_STRING_05"] = dr.SYS_STRING_05;
                    }
                    if (!drArc.IsSYS_STRING_06Null())
                    {
                        dr.SYS_STRING_06 = drArc.SYS_STRING_06;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_06) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_06"))
                            udopIdx.IndexFields["SYS_STRING_06"] = dr.SYS_STRING_06;
                    }
                    if (!drArc.IsSYS_STRING_07Null())
                    {
                        dr.SYS_STRING_07 = drArc.SYS_STRING_07;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_07) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_07"))
                            udopIdx.IndexFields["SYS_STRING_07"] = dr.SYS_STRING_07;
                    }
                    if (!drArc.IsSYS_STRING_08Null())
                    {
                        dr.SYS_STRING_08 = drArc.SYS_STRING_08;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_08) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_08"))
                            udopIdx.IndexFields["SYS_STRING_08"] = dr.SYS_STRING_08;
                    }
                    if (!drArc.IsSYS_STRING_09Null())
                    {
                        dr.SYS_STRING_09 = drArc.SYS_STRING_09;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_09) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_09"))
                            udopIdx.IndexFields["SYS_STRING_09"] = dr.SYS_STRING_09;
                    }
                    if (!drArc.IsSYS_STRING_10Null())
                    {
                        dr.SYS_STRING_10 = drArc.SYS_STRING_10;
                        if (!string.IsNullOrEmpty(dr.SYS_STRING_10) && !udopIdx.IndexFields.ContainsKey("SYS_STRING_10"))
                            udopIdx.IndexFields["SYS_STRING_10"] = dr.SYS_STRING_10;
                    }
                    // The SYS_DATUM columns are mirrored through the mapping dictionary as
                    // NormDate strings, just like SK_FRIST; null columns leave dr and the index
                    // untouched.
                    if (!drArc.IsSYS_DATUM_01Null())
                    {
                        dr.SYS_DATUM_01 = drArc.SYS_DATUM_01;
                        string strDatum = CHelpers.NormDate(drArc.SYS_DATUM_01);
                        if (!string.IsNullOrEmpty(strDatum) && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SYS_DATUM_01")
                            && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_01"]))
                        {
                            udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_01"]] = strDatum;
                        }
                    }
                    if (!drArc.IsSYS_DATUM_02Null())
                    {
                        dr.SYS_DATUM_02 = drArc.SYS_DATUM_02;
                        string strDatum = CHelpers.NormDate(drArc.SYS_DATUM_02);
                        if (!string.IsNullOrEmpty(strDatum) && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SYS_DATUM_02")
                            && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_02"]))
                        {
                            udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_02"]] = strDatum;
                        }
                    }
                    if (!drArc.IsSYS_DATUM_03Null())
                    {
                        dr.SYS_DATUM_03 = drArc.SYS_DATUM_03;
                        string strDatum = CHelpers.NormDate(drArc.SYS_DATUM_03);
                        if (!string.IsNullOrEmpty(strDatum) && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SYS_DATUM_03")
                            && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_03"]))
                        {
                            udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_03"]] = strDatum;
                        }
                    }
                    if (!drArc.IsSYS_DATUM_04Null())
                    {
                        dr.SYS_DATUM_04 = drArc.SYS_DATUM_04;
                        string strDatum = CHelpers.NormDate(drArc.SYS_DATUM_04);
                        if (!string.IsNullOrEmpty(strDatum) && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SYS_DATUM_04")
                            && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_04"]))
                        {
                            udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_04"]] = strDatum;
                        }
                    }
                    if (!drArc.IsSYS_DATUM_05Null())
                    {
                        dr.SYS_DATUM_05 = drArc.SYS_DATUM_05;
                        string strDatum = CHelpers.NormDate(drArc.SYS_DATUM_05);
                        if (!string.IsNullOrEmpty(strDatum) && _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("SYS_DATUM_05")
                            && !udopIdx.IndexFields.ContainsKey(_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_05"]))
                        {
                            udopIdx.IndexFields[_SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_05"]] = strDatum;
                        }
                    }

                    // LEISTUNGSDATUM is the only date written in the fixed form year-month-day
                    // with hyphens instead of through NormDate. A stored value equal to the
                    // placeholder date is treated as empty and not mirrored.
                    if (drArc.IsLEISTUNGSDATUMNull())
                        dr.LEISTUNGSDATUM = new DateTime(1900, 1, 1);
                    else
                    {
                        dr.LEISTUNGSDATUM = drArc.LEISTUNGSDATUM;

                        var key = _SystemContext.Data.DicDBColIndexZuordnungMain.ContainsKey("LEISTUNGSDATUM") ? _SystemContext.Data.DicDBColIndexZuordnungMain["LEISTUNGSDATUM"] : null;
                        if (key != null && !udopIdx.IndexFields.ContainsKey(key) && (drArc.LEISTUNGSDATUM != new DateTime(1900, 1, 1)))
                        {
                            udopIdx.IndexFields[key] = drArc.LEISTUNGSDATUM.ToString("yyyy-MM-dd");
                        }
                    }
                    // RG_ART has no placeholder; a null value leaves the row's current value in
                    // place.
                    if (!drArc.IsRG_ARTNull())
                    {
                        dr.RG_ART = drArc.RG_ART;
                    }

                    // For the Datev accounting system, the account and counter-account numbers are
                    // added under the fixed keys "Konto" and "Gegenkonto". The ContainsKey checks
                    // are needed because Dictionary.Add throws on a duplicate key.
                    if (_SystemContext.Data.Fibu == FIBU.Datev)
                    {
                        // FIBU Nr im Index führen							

                        if (!udopIdx.IndexFields.ContainsKey("Gegenkonto"))
                            udopIdx.IndexFields.Add("Gegenkonto", drArc.GKONTO.ToString());

                        if (!udopIdx.IndexFields.ContainsKey("Konto"))
                            udopIdx.IndexFields.Add("Konto", drArc.KONTO.ToString());
                    }

                    // The split rows are read over a third connection, opened while mainConn is
                    // still open.
                    using (OdbcConnection mConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        mConnection.Open();
                        tas.Connection = mConnection;
                        // Every archived split row with this HEFT_ID becomes a new row in the
                        // index's split table. With no split rows the table simply gets no new
                        // rows.
                        tas.FillByHEFT_ID(dts, docUID);
                        foreach (dSBewegungsDaten.SYS_BU_SPLIT_ARCRow dataRow in dts.Rows)
                        {
                            dSBewegungsDaten.SYS_BU_SPLITRow drs = udopIdx.Sys_bu_SplitDataTable.NewSYS_BU_SPLITRow();

                            drs.BELEGFELD2 = dataRow.BELEGFELD2;
                            drs.BRUTTO = dataRow.BRUTTO;
                            drs.BUCHFLAG = dataRow.BUCHFLAG;
                            drs.BUTEXT = dataRow.BUTEXT;
                            drs.GKONTO = dataRow.GKONTO;
                            drs.GKONTO_BEZ_ = dataRow.GKONTO_BEZ_;
                            drs.HEFT_ID = dataRow.HEFT_ID;
                            drs.KOST1 = dataRow.KOST1;
                            drs.KOST_1_BEZ_ = dataRow.KOST_1_BEZ_;
                            drs.KOST2 = dataRow.KOST2;
                            drs.KOST_2_BEZ_ = dataRow.KOST_2_BEZ_;
                            drs.KOSTMENGE = dataRow.KOSTMENGE;
                            drs.MWST = dataRow.MWST;
                            drs.NETTO = dataRow.NETTO;
                            drs.SL_BU = dataRow.SL_BU;
                            drs.SPLITNR = dataRow.SPLITNR;
                            // Setting the parent row links each split to the main row filled
                            // above. The split table belongs to the same dataset as dr.
                            drs.SYS_BU_MAINRow = dr;
                            drs.KST = dataRow.KST;
                            drs.KTR = dataRow.KTR;
                            drs.UKNR = dataRow.UKNR;
                            drs.BU_SLPIT_GUID = dataRow.BU_SLPIT_GUID;

                            // String columns default to "" so that a DB-null archive value becomes
                            // an empty string. The SYS_DATUM columns below get no default and stay
                            // unset when the archive value is null.
                            drs.SYS_STRING_01 = "";
                            drs.SYS_STRING_02 = "";
                            drs.SYS_STRING_03 = "";
                            drs.SYS_STRING_04 = "";
                            drs.SYS_STRING_05 = "";
                            drs.SYS_STRING_06 = "";
                            drs.SYS_STRING_07 = "";
                            drs.SYS_STRING_08 = "";
                            drs.SYS_STRING_09 = "";
                            drs.SYS_STRING_10 = "";
                            if (!dataRow.IsSYS_STRING_01Null()) drs.SYS_STRING_01 = dataRow.SYS_STRING_01;
                            if (!dataRow.IsSYS_STRING_02Null()) drs.SYS_STRING_02 = dataRow.SYS_STRING_02;
                            if (!dataRow.IsSYS_STRING_03Null()) drs.SYS_STRING_03 = dataRow.SYS_STRING_03;
                            if (!dataRow.IsSYS_STRING_04Null()) drs.SYS_STRING_04 = dataRow.SYS_STRING_04;
                            if (!dataRow.IsSYS_STRING_05Null()) drs.SYS_STRING_05 = dataRow.SYS_STRING_05;
                            if (!dataRow.IsSYS_STRING_06Null()) drs.SYS_STRING_06 = dataRow.SYS_STRING_06;
                            if (!dataRow.IsSYS_STRING_07Null()) drs.SYS_STRING_07 = dataRow.SYS_STRING_07;
                            if (!dataRow.IsSYS_STRING_08Null()) drs.SYS_STRING_08 = dataRow.SYS_STRING_08;
                            if (!dataRow.IsSYS_STRING_09Null()) drs.SYS_STRING_09 = dataRow.SYS_STRING_09;
                            if (!dataRow.IsSYS_STRING_10Null()) drs.SYS_STRING_10 = dataRow.SYS_STRING_10;

                            if (!dataRow.IsSYS_DATUM_01Null()) drs.SYS_DATUM_01 = dataRow.SYS_DATUM_01;
                            if (!dataRow.IsSYS_DATUM_02Null()) drs.SYS_DATUM_02 = dataRow.SYS_DATUM_02;
                            if (!dataRow.IsSYS_DATUM_03Null()) drs.SYS_DATUM_03 = dataRow.SYS_DATUM_03;
                            if (!dataRow.IsSYS_DATUM_04Null()) drs.SYS_DATUM_04 = dataRow.SYS_DATUM_04;
                            if (!dataRow.IsSYS_DATUM_05Null()) drs.SYS_DATUM_05 = dataRow.SYS_DATUM_05;

                            // The row is added only after all columns are set, so the table never
                            // holds a partly filled split.
                            udopIdx.Sys_bu_SplitDataTable.AddSYS_BU_SPLITRow(drs);
                        }
                    }//end using
                }
            }
            // Closes the shared connection on the normal path, matching the close in the early
            // return above. The next call reopens it through the State check at the top.
            conn.Close();
            return udopIdx;
        }

        /// <summary>
        /// Convenience overload: the status result is dropped, so a caller sees only null for any
        /// failure.
        /// </summary>
        public UADocument GetDocument(string docUID, string PageDir, string VTDir, string ThmbDir, string AnnoDir, string IdxDir)
        {
            UADocument doc;
            GetDocument(docUID, PageDir, VTDir, ThmbDir, AnnoDir, IdxDir, out doc);
            return doc;
        }

        /// <summary>
        /// Requires registration, then has PDFHelper.CreatePDFExt merge the given TIFF files into
        /// sPDF with the given title, author and subject; bPDFA asks for PDF/A output. A false
        /// return is reported with a fixed German message and no further detail.
        /// </summary>
        public UAManagement.BoolResult CreatePDF(string[] Tiffiles, string sPDF, string sTitle = "", string sAuthor = "", string sSubject = "", bool bPDFA = false)
        {
            if (!base.SuccessfullRegistered)
                return new UAManagement.BoolResult(false, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");

            var bRet = PDFHelper.CreatePDFExt(Tiffiles, sPDF, sTitle, sAuthor, sSubject, bPDFA, "<PDF_LICENSE_KEY>");
            if (bRet)
                return new UAManagement.BoolResult(true);
            return new UAManagement.BoolResult(false, "Fehler beim Generieren der PDF.");
        }

        /// <summary>
        /// Diese Funktion nimmt die Dokumente und deren Integritätsprüfung vor, nachdem diese lokal vorhanden sind. Dargestellt
        /// wird der Vorgang bei jedem Aufruf in der UACommonUD.Logger.Progress - Eigenschaft.
        /// </summary>
        /// <param name="docUID">Dokumenten-UID als String</param>
        /// <param name="PageDir">Verzeichnis für Dokumentenseiten</param>
        /// <param name="VTDir">Verzeichnis für Dokumentenvolltexte</param>
        /// <param name="ThmbDir">Verzeichnis für Thumbnail-Dateien</param>
        /// <param name="IdxDir">Verzeichnis für die Archiv-Indexer des Dokumentes</param>
        /// <param name="outDoc"></param>
        /// <returns>Archiv-Status-Reply</returns>
        public UAManagement.ResultAt<ARC_ACCESS_STATE> GetDocument(string docUID, string PageDir,
            string VTDir, string ThmbDir, string AnnoDir, string IdxDir, out UADocument outDoc)
        {
            // Clearing outDoc first means every early return below leaves the caller with null.
            outDoc = null;

            if (!base.SuccessfullRegistered)
                return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_USER_LOGIN, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");

            // Only the UID and PageDir are checked here; the other directories are passed on
            // unchecked.
            if (docUID == null || docUID == "" || PageDir == null)
                return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_ARGUMENT_CHECK, "Bitte überprüfen Sie die übergebenen Parameter!");

            UADocIndex idx;
            // Any status from GetDocIndex other than OK goes back to the caller unchanged, message
            // included.
            UAManagement.ResultAt<ARC_ACCESS_STATE> resAt = GetDocIndex(docUID, out idx);
            if (resAt.Result != ARC_ACCESS_STATE.OK)
                return resAt;

            UADocument doc = new UADocument();
            // The index has to be attached before BuildExternDocIndex runs, and the extern index
            // is then filled from the database.
            doc.SetDocIndex(idx);
            doc.BuildExternDocIndex(_SystemContext);
            ExternDocIndex ddi = doc.GetExternDocIndex();
            ddi.LoadFromDB(_SystemContext.Data.GetBaseSystemContext());
            doc.DocPath = string.Empty;
            // LoadDocPages reports through integer codes. The switch maps 0 to success and known
            // negative codes to states, for example -7 becomes FAIL_SEG_ACCESS. Any code not
            // listed, including positive ones, becomes UNKNOW_ERROR.
            int nRet = LoadDocPages(doc, PageDir, VTDir, ThmbDir, AnnoDir, IdxDir);
            switch (nRet)
            {
                case 0:
                    break;
                case -1:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_USER_LOGIN, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");
                case -4:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.DOC_NOT_EXIST, "Die Heftung wurde im Archiv nicht gefunden!");
                case -3:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_ARC_SYS_EXCEPTION, "Fehler beim Laden der Archivstruktur!");
                case -6:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_LOAD_DOC_PAGE, "Fehler beim Laden der Heftungsseiten!");
                case -7:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_SEG_ACCESS, "Fehler beim Zugriff auf die Archiv-Segment-Datei! Überprüfen Sie bitte die Archivlagerorte!");
                case -8:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.NO_DOCUMENT, "Es existieren keine Dateien zu diesem Eintrag im Archiv!");
                default:
                    return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.UNKNOW_ERROR, "Es ist ein Problem beim Abrufen der Heftung aufgetreten!");
            }

            // Ab hier werden die Heftungseiten für die Windows-Anwendung vorbereitet.
            for (int i = 0; i < doc.DocPages.Count; i++)
            {
                PAGE_UNION page = doc.DocPages[i];
                // Als Name vom Index wird den Name der Doc genommen
                String pageName = System.IO.Path.GetFileNameWithoutExtension(page.fDocFile.strName);
                // A page with no index-file name is named after its document file without the
                // extension. For example a page file "0001.tif" gets the name "0001" and the path
                // IdxDir\0001.ix2.
                if (page.fRDataFile.strName == null)
                {
                    page.fRDataFile.strName = pageName;
                    page.fRDataFile.strPath = IdxDir + "\\" + pageName + ".ix2";
                }

                // Every page except the last gets an index file from arcCreateIndexZero for the
                // internal folder name. Only the last page gets the full document index through
                // Save2Ix2. A document with no pages skips the loop and still returns OK.
                if (i < doc.DocPages.Count - 1)
                    arcCreateIndexZero(doc.GetDocIndex().FolderNameIntern, page.fRDataFile.strPath);
                else
                    doc.GetDocIndex().Save2Ix2(page.fRDataFile.strPath);
            }
            // outDoc is set only after all pages have their index files.
            outDoc = doc;
            return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.OK, "");
        }

        /// <summary>
        /// Diese Funktion nimmt die Dokumente und deren Integritätsprüfung vor, nachdem diese lokal vorhanden sind. Dargestellt
        /// wird der Vorgang bei jedem Aufruf in der UACommonUD.Logger.Progress - Eigenschaft.
        /// </summary>
        /// <param name="docUID">Dokumenten-UID als String</param>
        /// <param name="docPagesDestination">Das Verzeichnis für Dokumentenseiten, Vollextext, Thumbnail und Archiv-Indexer-Dateien dieses Dokumentes.</param>
        /// <param name="outDoc"></param>
        /// <returns>Archiv-Status-Reply</returns>
        public UAManagement.ResultAt<ARC_ACCESS_STATE> GetDocument(string docUID, string docPagesDestination, out UADocument outDoc)
        {
            outDoc = null;
            // Paths shorter than four characters are rejected, so "C:\" fails while "C:\x" passes.
            if (docPagesDestination.Length < 4)
                return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.DOC_PAGE_DESTINATION_INVALID, "Ungültiger Pfad (docPagesDestination)");

            // One trailing backslash is removed so the Format calls below don't produce a double
            // separator; a second trailing backslash would remain.
            if (docPagesDestination[docPagesDestination.Length - 1] == '\\')
                docPagesDestination = docPagesDestination.Remove(docPagesDestination.Length - 1);

            try
            {
                // Only the destination itself is created here. Any error while creating it is
                // returned as FAIL_DESTINATION_PATH_ACCESS with the exception message.
                if (!Directory.Exists(docPagesDestination))
                    Directory.CreateDirectory(docPagesDestination);
            }
            catch (Exception e)
            {
                return new UAManagement.ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_DESTINATION_PATH_ACCESS, e.Message);
            }

            // The subfolders are fixed: pages go to _ocrin, full text to _ocrout and thumbnails to
            // thmb, while annotations and .ix2 files share rdata. For example "D:\work\" gives
            // "D:\work\_ocrin".
            string PageDir = string.Format(@"{0}\{1}", docPagesDestination, @"_ocrin");
            string VTDir = string.Format(@"{0}\{1}", docPagesDestination, @"_ocrout");
            string ThmbDir = string.Format(@"{0}\{1}", docPagesDestination, @"thmb");
            string AnnoDir = string.Format(@"{0}\{1}", docPagesDestination, @"rdata");
            string IdxDir = string.Format(@"{0}\{1}", docPagesDestination, @"rdata");
            return GetDocument(docUID, PageDir, VTDir, ThmbDir, AnnoDir, IdxDir, out outDoc);
        }

        /// <summary>
        /// Wrapper that discards the status; null means any failure, including an invalid
        /// destination.
        /// </summary>
        public UADocument GetDocument(string docUID, string docPagesDestination)
        {
            UADocument doc;
            GetDocument(docUID, docPagesDestination, out doc);
            return doc;
        }

        /// <summary>
        /// The external program's path must exist before anything else happens. If it is missing,
        /// an error result is returned and the index is not updated.
        /// </summary>
        public UAManagement.StringResult UpdateDocIndexSBA(UDDocIndex docIndex)
        {
            var result = new UAManagement.StringResult();
            if (!File.Exists(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE))
            {
                var error = new UAManagement.CManageError(String.Concat("Die Datei \"", _UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE, "\" konnte nicht gefunden werden."));
                result.Error = error;
                return result;
            }
            //DocUID aktualisieren
            var udocIndex = UpdateDocIndex(docIndex);
            // Only with an external archive is the program started. It receives the abbreviation
            // and password joined by a semicolon and encrypted with Blowfish.
            if (_SystemContext.Data.ArchiveExtern)
            {
                UAManagement.Helpers.Blowfish crypter = new UAManagement.Helpers.Blowfish("<BLOWFISH_KEY>");

                string sPasswd = String.Empty;
                if (_UserContext.Data.StrPasswd is null)
                    sPasswd = String.Empty;
                string toBeEncrypted = _UserContext.Data.StrKuerzel + ";" + _UserContext.Data.StrPasswd;

                string sHash = crypter.Encrypt(toBeEncrypted);

                //Externe Datei aufrufen
                Process.Start(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE, String.Concat("--uid=", udocIndex, " --user=", sHash));
            }

            // The result holds the value from UpdateDocIndex whether or not the external program
            // was launched.
            result.Result = udocIndex;
            return result;

        }
        //SDKArchive Interface
        public ISearchBuilder CreateArcSearchBuilder()
        {
            // The builder is bound to the current user context, and Create hands it back as the
            // ISearchBuilder interface.
            var sb = new ArcSearchBuilder(_UserContext);
            return sb.Create();
        }

        public LikedDocInfo[] GetLinkedDocuments(string docUID)
        {
            // Forwards to the overload that takes a connection string, always using the UD
            // connection string.
            return GetLinkedDocuments(docUID, _SystemContext.Data.DBContext.ConnStrUD);
        }
    }
}
