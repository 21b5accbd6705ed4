/*
 * Builds a UDDocument from a UADocument. It copies the external index, page list, path, folder and
 * index fields. It can also remove the "Aufteilung.txt" split files from disk and from the page
 * list, and it duplicates two index keys under new names. It then reads the archived booking whose
 * HEFT_ID equals the document UID over ODBC and copies its columns into a fresh SYS_BU_MAIN row,
 * filling each index field that is still missing from the column values that count as set. Finally
 * it copies the archived split rows for the same UID into the new document's split table, each
 * linked to that main row.
 */
using common_cs;
using Dralalio.DB;
using Dralalio.Context;
using System;
using System.Data.Odbc;
using Dralalio.UACommon;
using System.IO;
using Dralalio.Common;

namespace Dralalio.Common
{
    public partial class Archive : CapContext, SDKArchiveClient
    {
        /// <summary>
        /// Funktion übernimmt die Werte von einem UADocument und wandelt dieses in ein UDDocument um.
        /// </summary>
        /// <param name="docPagesDestination"></param>
        /// <param name="uaDoc"></param>
        /// <param name="bDeleteSplitPageAndSplitTextFiles">wenn true, werden die Aufteilungsdateien gelöscht</param>
        /// <returns></returns>
        public UDDocument Convert2UDDocument(string docPagesDestination, UADocument uaDoc, bool bDeleteSplitPageAndSplitTextFiles)
        {
            UADocIndex uaDocIx;
            UDDocument udDoc;
            UDDocIndex udDocIx;
            ExternDocIndex uaExternDocIx, udExternDocIx;

            //Object Initialisieren
            uaDocIx = uaDoc.GetDocIndex();
            // The target document is created with this archive's system context. Its index objects
            // are fetched once here, and every later step writes through these local references.
            udDoc = new UDDocument(_SystemContext);
            udDocIx = udDoc.GetDocIndex();
            uaExternDocIx = uaDoc.GetExternDocIndex();
            udExternDocIx = udDoc.GetExternDocIndex();

            //Dokument kopieren
            udExternDocIx.ExternIndex = uaExternDocIx.ExternIndex;
            udExternDocIx.DocUID = uaExternDocIx.DocUID;
            // The PDF flag, page list and path are assigned as they are; no page file is copied or
            // moved at this step.
            udDoc.ArchiveAsPDF = uaDoc.ArchiveAsPDF;
            udDoc.DocPages = uaDoc.DocPages;
            udDoc.DocPath = uaDoc.DocPath;
            // The internal folder name, the parent UID and the document UID come from the source's
            // internal index, next to the external UID above.
            udDocIx.FolderNameIntern = uaDocIx.FolderNameIntern;
            // The index fields are assigned before the key duplication and the booking merge. Any
            // key present at this point takes priority over the database values written further
            // down.
            udDocIx.IndexFields = uaDocIx.IndexFields;
            udDocIx.ParentDocUID = uaDocIx.ParentDocUID;
            // This UID becomes udDocUID below, the HEFT_ID key for both database queries. It must
            // therefore be set before the adapters are filled.
            udDocIx.DocUID = uaDocIx.DocUID;

            //Aufteilung löschen
            if (bDeleteSplitPageAndSplitTextFiles)
            {
                string strTxt;
                // The file path is the cleaned destination followed by \_ocrin\Aufteilung.txt, and
                // the next line does the same for \_ocrout. File.Exists guards each delete, so a
                // missing file is simply skipped and raises no error.
                strTxt = CHelpers.CleanPath(docPagesDestination) + "\\_ocrin\\Aufteilung.txt"; if (File.Exists(strTxt)) { File.Delete(strTxt); }
                strTxt = CHelpers.CleanPath(docPagesDestination) + "\\_ocrout\\Aufteilung.txt"; if (File.Exists(strTxt)) { File.Delete(strTxt); }

                // Scans the page list for a page whose file name is Aufteilung.txt in any letter
                // case. Both names are upper-cased with the current culture before the comparison,
                // so "AUFTEILUNG.TXT" or "aufteilung.TXT" also match. An empty page list skips the
                // loop.
                for (int i = 0; i < udDoc.DocPages.Count; i++)
                {
                    if (String.Equals(udDoc.DocPages[i].fDocFile.strName.ToUpper(), "Aufteilung.txt".ToUpper()))
                    {
                        // RemoveAt shifts every later page down by one. Breaking right after the
                        // removal means only the first matching page is taken out, and the loop
                        // never continues over the shortened list.
                        udDoc.DocPages.RemoveAt(i);
                        break;
                    }
                }
            }

            //IndexFIelds Umbenennen
            string udDocUID;
            dSBewegungsDaten.SYS_BU_MAIN_ARCDataTable aSys_bu_mainDatatable;
            dSBewegungsDatenTableAdapters.SYS_BU_MAIN_ARCTableAdapter adapterSys_bu_mainArc;
            OdbcConnection conAdapter;

            // The UID copied from the source is kept in a local variable and serves as the HEFT_ID
            // filter for the main booking query and the split query.
            udDocUID = udDocIx.DocUID;
            // The value under "SL" is also written under "BU", and "Kostenart" under "Kost Wert".
            // The old keys are not removed here. Because this runs before the booking merge, a
            // database column mapped to "BU" or "Kost Wert" will not overwrite these values.
            if (udDocIx.IndexFields.ContainsKey("SL")) udDocIx.SetIndexField("BU", udDocIx.IndexFields["SL"]);
            if (udDocIx.IndexFields.ContainsKey("Kostenart")) udDocIx.SetIndexField("Kost Wert", udDocIx.IndexFields["Kostenart"]);


            //Dokument ist eine Buchungsdatei
            aSys_bu_mainDatatable = new dSBewegungsDaten.SYS_BU_MAIN_ARCDataTable();
            adapterSys_bu_mainArc = new dSBewegungsDatenTableAdapters.SYS_BU_MAIN_ARCTableAdapter();

            // The connection string is ConnStrUD from the system context. It is opened explicitly
            // and is closed only at the very end of the method, so it stays open through the split
            // read as well.
            conAdapter = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conAdapter.Open();
            adapterSys_bu_mainArc.Connection = conAdapter;

            // Loads every archived main booking row whose HEFT_ID equals the document UID. With
            // zero rows, the whole merge and split block is skipped, and the document returns with
            // only the data copied above.
            adapterSys_bu_mainArc.FillByHEFT_ID(aSys_bu_mainDatatable, udDocUID);

            //Buchungssatz holen
            if (aSys_bu_mainDatatable.Rows.Count != 0)
            {
                dSBewegungsDaten.SYS_BU_MAIN_ARCRow row;
                dSBewegungsDaten.SYS_BU_MAINDataTable udBuchung;
                dSBewegungsDaten.SYS_BU_MAINRow udBuchungRow;
                dSBewegungsDaten.SYS_BU_SPLIT_ARCDataTable aSys_bu_splitDatatable;
                dSBewegungsDatenTableAdapters.SYS_BU_SPLIT_ARCTableAdapter adapterSys_bu_splitArc;
                OdbcConnection conAdaptersplit;

                // Only the first row is used, even if the query returns several rows for the same
                // UID.
                row = aSys_bu_mainDatatable.Rows[0] as dSBewegungsDaten.SYS_BU_MAIN_ARCRow;
                // The new SYS_BU_MAIN row comes from a fresh, separate table and is not added to
                // it. Its only use in this method is as the parent of the split rows at the end.
                udBuchung = new dSBewegungsDaten.SYS_BU_MAINDataTable();
                udBuchungRow = udBuchung.NewSYS_BU_MAINRow();

                //Buchung umwandeln
                if (row.IsBELEGDATUMNull())
                    udBuchungRow.BELEGDATUM = new DateTime(1900, 01, 01);
                else
                {
                    udBuchungRow.BELEGDATUM = row.BELEGDATUM;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BELEGDATUM"];
                    // A date counts as set only when it is not DBNull and not 1900-01-01. That is
                    // the same value the null branch substitutes, so a stored 1900-01-01 is copied
                    // to the row but not indexed.
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.BELEGDATUM != new DateTime(1900, 1, 1)))
                    {
                        // Dates go into the index as a four-digit year, month and day joined by
                        // hyphens. For example, 1900-01-01 would print as "1900-01-01" if it were
                        // ever indexed.
                        udDocIx.IndexFields[colNameIndexField] = row.BELEGDATUM.ToString("yyyy-MM-dd");
                    }
                }
                // Text columns such as BELEGFELD1 count as set when they are neither null nor
                // empty. Their value goes into the index unchanged.
                udBuchungRow.BELEGFELD1 = row.BELEGFELD1;
                if (!string.IsNullOrEmpty(row.BELEGFELD1))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BELEGFELD1"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.BELEGFELD1;
                    }
                }
                // BELEGFELD2 follows the same text rule. An empty string is still copied to the
                // booking row but leaves the index alone.
                udBuchungRow.BELEGFELD2 = row.BELEGFELD2;
                if (!string.IsNullOrEmpty(row.BELEGFELD2))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BELEGFELD2"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.BELEGFELD2;
                    }
                }
                // BRUTTO is copied to the booking row only and never written to the index fields.
                udBuchungRow.BRUTTO = row.BRUTTO;
                udBuchungRow.BUTEXT = row.BUTEXT;
                if (!string.IsNullOrEmpty(row.BUTEXT))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BUTEXT"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.BUTEXT;
                    }
                }
                // FAELLIGKEIT uses the same null substitution and date rules as BELEGDATUM.
                if (row.IsFAELLIGKEITNull())
                    udBuchungRow.FAELLIGKEIT = new DateTime(1900, 01, 01);
                else
                {
                    udBuchungRow.FAELLIGKEIT = row.FAELLIGKEIT;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["FAELLIGKEIT"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.FAELLIGKEIT != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.FAELLIGKEIT.ToString("yyyy-MM-dd");
                    }
                }
                // Numeric columns count as set when they are not zero, so an account of 0 gives no
                // index entry. A number is written with the default ToString; for example, account
                // 4400 is indexed as "4400".
                udBuchungRow.GKONTO = row.GKONTO;
                if (row.GKONTO != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["GKONTO"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.GKONTO.ToString();
                    }
                }
                // KONTO uses the same non-zero test and plain integer text as GKONTO.
                udBuchungRow.KONTO = row.KONTO;
                if (row.KONTO != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KONTO"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KONTO.ToString();
                    }
                }
                // KOST1, KOST2 and KOSTMENGE are text columns here, so the empty-string test
                // applies rather than a zero test.
                udBuchungRow.KOST1 = row.KOST1;
                if (!string.IsNullOrEmpty(row.KOST1))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KOST1"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KOST1;
                    }
                }
                udBuchungRow.KOST2 = row.KOST2;
                if (!string.IsNullOrEmpty(row.KOST2))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KOST2"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KOST2;
                    }
                }
                udBuchungRow.KOSTMENGE = row.KOSTMENGE;
                if (!string.IsNullOrEmpty(row.KOSTMENGE))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KOSTMENGE"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KOSTMENGE;
                    }
                }
                // MWST is indexed with the format F02, meaning two decimals in the current
                // culture. A rate of 19 becomes "19.00" or "19,00", depending on the culture's
                // decimal separator.
                udBuchungRow.MWST = row.MWST;
                if (row.MWST != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["MWST"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.MWST.ToString("F02");
                    }
                }
                // NETTO is formatted the same way. For example, 100.5 is indexed as "100.50" with
                // a dot separator.
                udBuchungRow.NETTO = row.NETTO;
                if (row.NETTO != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["NETTO"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.NETTO.ToString("F02");
                    }
                }
                // SH is a text column and is indexed as stored, with no validation of its content
                // here.
                udBuchungRow.SH = row.SH;
                if (!string.IsNullOrEmpty(row.SH))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SH"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SH;
                    }
                }
                // SL_BU is merged under its own mapped name. It is separate from the "BU" key
                // filled from "SL" above; if both map to the same index name, the earlier "SL"
                // value wins.
                udBuchungRow.SL_BU = row.SL_BU;
                if (!string.IsNullOrEmpty(row.SL_BU))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SL_BU"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SL_BU;
                    }
                }
                // UST_ID and WKZ are plain text copies under the empty-string rule.
                udBuchungRow.UST_ID = row.UST_ID;
                if (!string.IsNullOrEmpty(row.UST_ID))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["UST_ID"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.UST_ID;
                    }
                }
                udBuchungRow.WKZ = row.WKZ;
                if (!string.IsNullOrEmpty(row.WKZ))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["WKZ"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.WKZ;
                    }
                }
                // BELEGART is copied to the booking row only and never indexed.
                udBuchungRow.BELEGART = row.BELEGART;
                // SA and BKZ use the non-zero rule with default integer text.
                udBuchungRow.SA = row.SA;
                if (row.SA != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SA"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SA.ToString();
                    }
                }
                udBuchungRow.BKZ = row.BKZ;
                if (row.BKZ != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BKZ"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.BKZ.ToString();
                    }
                }
                if (row.IsEING_DATUMNull())
                    row.EING_DATUM = new DateTime(1900, 01, 01);
                else
                {
                    // A stored EING_DATUM is copied and indexed under the same date rules as
                    // BELEGDATUM.
                    udBuchungRow.EING_DATUM = row.EING_DATUM;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["EING_DATUM"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.EING_DATUM != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.EING_DATUM.ToString("yyyy-MM-dd");
                    }
                }
                // MW1 and MW2 use the non-zero rule and default ToString, so their text follows
                // the stored value as it is.
                udBuchungRow.MW1 = row.MW1;
                if (row.MW1 != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["MW1"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.MW1.ToString();
                    }
                }
                // MWST_BETRAG_1 is indexed with two decimals; for example, 12.5 becomes "12.50"
                // with a dot separator.
                udBuchungRow.MWST_BETRAG_1 = row.MWST_BETRAG_1;
                if (row.MWST_BETRAG_1 != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["MWST_BETRAG_1"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.MWST_BETRAG_1.ToString("F02");
                    }
                }
                udBuchungRow.MW2 = row.MW2;
                if (row.MW2 != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["MW2"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.MW2.ToString();
                    }
                }
                // Unlike MWST_BETRAG_1, this amount is indexed with the default ToString, so its
                // number of decimals follows the stored value.
                udBuchungRow.MWST_BETRAG_2 = row.MWST_BETRAG_2;
                if (row.MWST_BETRAG_2 != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["MWST_BETRAG_2"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.MWST_BETRAG_2.ToString();
                    }
                }
                // KST and KTR are text columns merged under the empty-string rule.
                udBuchungRow.KST = row.KST;
                if (!string.IsNullOrEmpty(row.KST))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KST"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KST;
                    }
                }
                udBuchungRow.KTR = row.KTR;
                if (!string.IsNullOrEmpty(row.KTR))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KTR"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KTR;
                    }
                }
                // ZKZ, N_T, SK_T and RA use the non-zero rule with default ToString.
                udBuchungRow.ZKZ = row.ZKZ;
                if (row.ZKZ != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["ZKZ"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.ZKZ.ToString();
                    }
                }
                udBuchungRow.N_T = row.N_T;
                if (row.N_T != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["N_T"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.N_T.ToString();
                    }
                }
                // SK_PERCENT is indexed with two decimals; for example, a stored 2 becomes "2.00"
                // with a dot separator.
                udBuchungRow.SK_PERCENT = row.SK_PERCENT;
                if (row.SK_PERCENT != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SK_PERCENT"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SK_PERCENT.ToString("F02");
                    }
                }
                // SK_SKONTOABZUG is a non-zero amount, also formatted with F02.
                udBuchungRow.SK_SKONTOABZUG = row.SK_SKONTOABZUG;
                if (row.SK_SKONTOABZUG != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SK_SKONTOABZUG"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SK_SKONTOABZUG.ToString("F02");
                    }
                }
                udBuchungRow.SK_T = row.SK_T;
                if (row.SK_T != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SK_T"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SK_T.ToString();
                    }
                }
                udBuchungRow.RA = row.RA;
                if (row.RA != 0)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["RA"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.RA.ToString();
                    }
                }
                // BLZ, BANKKONTO and VERWENDUNGSZWECK are strings, so their ToString returns the
                // same text. The empty-string rule decides whether they are indexed.
                udBuchungRow.BLZ = row.BLZ;
                if (!string.IsNullOrEmpty(row.BLZ))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BLZ"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.BLZ.ToString();
                    }
                }
                udBuchungRow.BANKKONTO = row.BANKKONTO;
                if (!string.IsNullOrEmpty(row.BANKKONTO))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["BANKKONTO"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.BANKKONTO.ToString();
                    }
                }
                udBuchungRow.VERWENDUNGSZWECK = row.VERWENDUNGSZWECK;
                if (!string.IsNullOrEmpty(row.VERWENDUNGSZWECK))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["VERWENDUNGSZWECK"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.VERWENDUNGSZWECK.ToString();
                    }
                }
                // SK_FRIST is handled like BELEGDATUM: a null becomes 1900-01-01 on the booking
                // row with no index entry.
                if (row.IsSK_FRISTNull())
                    udBuchungRow.SK_FRIST = new DateTime(1900, 01, 01);
                else
                {
                    udBuchungRow.SK_FRIST = row.SK_FRIST;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SK_FRIST"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.SK_FRIST != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SK_FRIST.ToString("yyyy-MM-dd");
                    }
                }
                // AUFTR_NR_ and the four *_BEZ_ columns below are text columns merged under the
                // empty-string rule.
                udBuchungRow.AUFTR_NR_ = row.AUFTR_NR_;
                if (!string.IsNullOrEmpty(row.AUFTR_NR_))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["AUFTR_NR_"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.AUFTR_NR_;
                    }
                }
                udBuchungRow.UKNR = row.UKNR;
                // UKNR uses -1 rather than 0 as the unset marker. A UKNR of 0 is indexed as "0",
                // while -1 is skipped.
                if (row.UKNR != -1)
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["UKNR"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.UKNR.ToString();
                    }
                }
                // KONTO_BEZ_, GKONTO_BEZ_, KOST_1_BEZ_ and KOST_2_BEZ_ each map to their own index
                // name through the same dictionary.
                udBuchungRow.KONTO_BEZ_ = row.KONTO_BEZ_;
                if (!string.IsNullOrEmpty(row.KONTO_BEZ_))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KONTO_BEZ_"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KONTO_BEZ_;
                    }
                }
                udBuchungRow.GKONTO_BEZ_ = row.GKONTO_BEZ_;
                if (!string.IsNullOrEmpty(row.GKONTO_BEZ_))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["GKONTO_BEZ_"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.GKONTO_BEZ_;
                    }
                }
                udBuchungRow.KOST_1_BEZ_ = row.KOST_1_BEZ_;
                if (!string.IsNullOrEmpty(row.KOST_1_BEZ_))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KOST_1_BEZ_"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KOST_1_BEZ_;
                    }
                }
                udBuchungRow.KOST_2_BEZ_ = row.KOST_2_BEZ_;
                if (!string.IsNullOrEmpty(row.KOST_2_BEZ_))
                {
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["KOST_2_BEZ_"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.KOST_2_BEZ_;
                    }
                }
                // Each SYS_STRING column is read only after its Is…Null check, because a typed
                // DataSet getter throws StrongTypingException on DBNull by default. When the value
                // is null, the booking column is left unset rather than set to an empty string.
                if (!row.IsSYS_STRING_01Null())
                {
                    udBuchungRow.SYS_STRING_01 = row.SYS_STRING_01;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_01))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_01"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_01;
                        }
                    }
                }
                // SYS_STRING_02 through SYS_STRING_10 repeat this guarded pattern, each with its
                // own mapped index name.
                if (!row.IsSYS_STRING_02Null())
                {
                    udBuchungRow.SYS_STRING_02 = row.SYS_STRING_02;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_02))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_02"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_02;
                        }
                    }
                }
                if (!row.IsSYS_STRING_03Null())
                {
                    udBuchungRow.SYS_STRING_03 = row.SYS_STRING_03;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_03))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_03"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_03;
                        }
                    }
                }
                if (!row.IsSYS_STRING_04Null())
                {
                    udBuchungRow.SYS_STRING_04 = row.SYS_STRING_04;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_04))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_04"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_04;
                        }
                    }
                }
                if (!row.IsSYS_STRING_05Null())
                {
                    udBuchungRow.SYS_STRING_05 = row.SYS_STRING_05;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_05))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_05"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_05;
                        }
                    }
                }
                if (!row.IsSYS_STRING_06Null())
                {
                    udBuchungRow.SYS_STRING_06 = row.SYS_STRING_06;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_06))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_06"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_06;
                        }
                    }
                }
                if (!row.IsSYS_STRING_07Null())
                {
                    udBuchungRow.SYS_STRING_07 = row.SYS_STRING_07;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_07))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_07"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_07;
                        }
                    }
                }
                if (!row.IsSYS_STRING_08Null())
                {
                    udBuchungRow.SYS_STRING_08 = row.SYS_STRING_08;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_08))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_08"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_08;
                        }
                    }
                }
                if (!row.IsSYS_STRING_09Null())
                {
                    udBuchungRow.SYS_STRING_09 = row.SYS_STRING_09;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_09))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_09"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_09;
                        }
                    }
                }
                if (!row.IsSYS_STRING_10Null())
                {
                    udBuchungRow.SYS_STRING_10 = row.SYS_STRING_10;
                    if (!string.IsNullOrEmpty(row.SYS_STRING_10))
                    {
                        string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_STRING_10"];
                        if (!udDocIx.IndexFields.ContainsKey(colNameIndexField))
                        {
                            udDocIx.IndexFields[colNameIndexField] = row.SYS_STRING_10;
                        }
                    }
                }
                // SYS_DATUM columns have no 1900-01-01 substitute. A null leaves the booking
                // column unset, and a stored 1900-01-01 is copied but not indexed.
                if (!row.IsSYS_DATUM_01Null())
                {
                    udBuchungRow.SYS_DATUM_01 = row.SYS_DATUM_01;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_01"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.SYS_DATUM_01 != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SYS_DATUM_01.ToString("yyyy-MM-dd");
                    }
                }
                // SYS_DATUM_02 through SYS_DATUM_05 repeat the same guarded date pattern.
                if (!row.IsSYS_DATUM_02Null())
                {
                    udBuchungRow.SYS_DATUM_02 = row.SYS_DATUM_02;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_02"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.SYS_DATUM_02 != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SYS_DATUM_02.ToString("yyyy-MM-dd");
                    }
                }
                if (!row.IsSYS_DATUM_03Null())
                {
                    udBuchungRow.SYS_DATUM_03 = row.SYS_DATUM_03;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_03"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.SYS_DATUM_03 != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SYS_DATUM_03.ToString("yyyy-MM-dd");
                    }
                }
                if (!row.IsSYS_DATUM_04Null())
                {
                    udBuchungRow.SYS_DATUM_04 = row.SYS_DATUM_04;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_04"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.SYS_DATUM_04 != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SYS_DATUM_04.ToString("yyyy-MM-dd");
                    }
                }
                if (!row.IsSYS_DATUM_05Null())
                {
                    udBuchungRow.SYS_DATUM_05 = row.SYS_DATUM_05;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["SYS_DATUM_05"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.SYS_DATUM_05 != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.SYS_DATUM_05.ToString("yyyy-MM-dd");
                    }
                }
                if (row.IsLEISTUNGSDATUMNull())
                {
                    row.LEISTUNGSDATUM = new DateTime(1900, 01, 01);
                }
                else
                {
                    // A stored LEISTUNGSDATUM is copied and indexed under the same date rules as
                    // BELEGDATUM.
                    udBuchungRow.LEISTUNGSDATUM = row.LEISTUNGSDATUM;
                    string colNameIndexField = _SystemContext.Data.DicDBColIndexZuordnungMain["LEISTUNGSDATUM"];
                    if (!udDocIx.IndexFields.ContainsKey(colNameIndexField) && (row.LEISTUNGSDATUM != new DateTime(1900, 1, 1)))
                    {
                        udDocIx.IndexFields[colNameIndexField] = row.LEISTUNGSDATUM.ToString("yyyy-MM-dd");
                    }
                }
                // RG_ART is copied only when it is not null, and it is never indexed.
                if (!row.IsRG_ARTNull())
                {
                    udBuchungRow.RG_ART = row.RG_ART;
                }
                // For the WinLine accounting mode, fixed "Gegenkonto" and "Konto" keys are added
                // from the raw account numbers. Unlike the merge above, zero is not filtered out,
                // so account 0 gives "0". Existing keys are kept, and ContainsKey guards the Add
                // so it never meets a duplicate key.
                if (this.SystemContext.Data.Fibu == FIBU.FIBU_WINLINE)
                {
                    if (!udDocIx.IndexFields.ContainsKey("Gegenkonto")) udDocIx.IndexFields.Add("Gegenkonto", row.GKONTO.ToString());
                    if (!udDocIx.IndexFields.ContainsKey("Konto")) udDocIx.IndexFields.Add("Konto", row.KONTO.ToString());
                }

                //Split umwandeln
                aSys_bu_splitDatatable = new dSBewegungsDaten.SYS_BU_SPLIT_ARCDataTable();
                adapterSys_bu_splitArc = new dSBewegungsDatenTableAdapters.SYS_BU_SPLIT_ARCTableAdapter();

                // This opens a second ODBC connection with the same connection string while the
                // main connection is still open.
                conAdaptersplit = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conAdaptersplit.Open();
                adapterSys_bu_splitArc.Connection = conAdaptersplit;

                // Uses the same HEFT_ID key as the main query. An empty result leaves the
                // document's split table unchanged, and the loop body never runs.
                adapterSys_bu_splitArc.FillByHEFT_ID(aSys_bu_splitDatatable, udDocUID);
                foreach (dSBewegungsDaten.SYS_BU_SPLIT_ARCRow rowSplit in aSys_bu_splitDatatable.Rows)
                {
                    // Each new row comes from the returned document's own split table, so the rows
                    // end up where the result exposes them.
                    dSBewegungsDaten.SYS_BU_SPLITRow udSplitRow = udDocIx.Sys_bu_SplitDataTable.NewSYS_BU_SPLITRow();
                    udSplitRow.BELEGFELD2 = rowSplit.BELEGFELD2;
                    udSplitRow.BRUTTO = rowSplit.BRUTTO;
                    udSplitRow.BUCHFLAG = rowSplit.BUCHFLAG;
                    udSplitRow.BUTEXT = rowSplit.BUTEXT;
                    udSplitRow.GKONTO = rowSplit.GKONTO;
                    udSplitRow.GKONTO_BEZ_ = rowSplit.GKONTO_BEZ_;
                    // HEFT_ID is read from the target document's index rather than copied from the
                    // archive row.
                    udSplitRow.HEFT_ID = udDoc.GetDocIndex().DocUID;
                    udSplitRow.KOST1 = rowSplit.KOST1;
                    udSplitRow.KOST_1_BEZ_ = rowSplit.KOST_1_BEZ_;
                    udSplitRow.KOST2 = rowSplit.KOST2;
                    udSplitRow.KOST_2_BEZ_ = rowSplit.KOST_2_BEZ_;
                    udSplitRow.KOSTMENGE = rowSplit.KOSTMENGE;
                    udSplitRow.MWST = rowSplit.MWST;
                    udSplitRow.NETTO = rowSplit.NETTO;
                    udSplitRow.SL_BU = rowSplit.SL_BU;
                    udSplitRow.SPLITNR = rowSplit.SPLITNR;
                    // Links each split row to the new main booking row through the typed
                    // parent-row property, so all split rows of this document share the same
                    // udBuchungRow.
                    udSplitRow.SYS_BU_MAINRow = udBuchungRow;
                    udSplitRow.KST = rowSplit.KST;
                    udSplitRow.KTR = rowSplit.KTR;
                    udSplitRow.UKNR = rowSplit.UKNR;
                    // The archived split GUID is carried over unchanged rather than generated
                    // anew.
                    udSplitRow.BU_SLPIT_GUID = rowSplit.BU_SLPIT_GUID;
                    // All ten SYS_STRING columns default to an empty string first and are then
                    // overwritten by each non-null archived value. A DBNull string therefore ends
                    // up as "" in a split row, unlike the main row, where it stays unset.
                    udSplitRow.SYS_STRING_01 = "";
                    udSplitRow.SYS_STRING_02 = "";
                    udSplitRow.SYS_STRING_03 = "";
                    udSplitRow.SYS_STRING_04 = "";
                    udSplitRow.SYS_STRING_05 = "";
                    udSplitRow.SYS_STRING_06 = "";
                    udSplitRow.SYS_STRING_07 = "";
                    udSplitRow.SYS_STRING_08 = "";
                    udSplitRow.SYS_STRING_09 = "";
                    udSplitRow.SYS_STRING_10 = "";
                    if (!rowSplit.IsSYS_STRING_01Null())
                        udSplitRow.SYS_STRING_01 = rowSplit.SYS_STRING_01;
                    if (!rowSplit.IsSYS_STRING_02Null())
                        udSplitRow.SYS_STRING_02 = rowSplit.SYS_STRING_02;
                    if (!rowSplit.IsSYS_STRING_03Null())
                        udSplitRow.SYS_STRING_03 = rowSplit.SYS_STRING_03;
                    if (!rowSplit.IsSYS_STRING_04Null())
                        udSplitRow.SYS_STRING_04 = rowSplit.SYS_STRING_04;
                    if (!rowSplit.IsSYS_STRING_05Null())
                        udSplitRow.SYS_STRING_05 = rowSplit.SYS_STRING_05;
                    if (!rowSplit.IsSYS_STRING_06Null())
                        udSplitRow.SYS_STRING_06 = rowSplit.SYS_STRING_06;
                    if (!rowSplit.IsSYS_STRING_07Null())
                        udSplitRow.SYS_STRING_07 = rowSplit.SYS_STRING_07;
                    if (!rowSplit.IsSYS_STRING_08Null())
                        udSplitRow.SYS_STRING_08 = rowSplit.SYS_STRING_08;
                    if (!rowSplit.IsSYS_STRING_09Null())
                        udSplitRow.SYS_STRING_09 = rowSplit.SYS_STRING_09;
                    if (!rowSplit.IsSYS_STRING_10Null())
                        udSplitRow.SYS_STRING_10 = rowSplit.SYS_STRING_10;
                    // Split dates and the remaining optional columns (WF_ID, KUERZEL, ERSTELLT,
                    // POS, LEISTUNGSDATUM) get no default and stay unset when null in the archive.
                    if (!rowSplit.IsSYS_DATUM_01Null())
                        udSplitRow.SYS_DATUM_01 = rowSplit.SYS_DATUM_01;
                    if (!rowSplit.IsSYS_DATUM_02Null())
                        udSplitRow.SYS_DATUM_02 = rowSplit.SYS_DATUM_02;
                    if (!rowSplit.IsSYS_DATUM_03Null())
                        udSplitRow.SYS_DATUM_03 = rowSplit.SYS_DATUM_03;
                    if (!rowSplit.IsSYS_DATUM_04Null())
                        udSplitRow.SYS_DATUM_04 = rowSplit.SYS_DATUM_04;
                    if (!rowSplit.IsSYS_DATUM_05Null())
                        udSplitRow.SYS_DATUM_05 = rowSplit.SYS_DATUM_05;
                    if (!rowSplit.IsWF_IDNull())
                        udSplitRow.WF_ID = rowSplit.WF_ID;
                    if (!rowSplit.IsKUERZELNull())
                        udSplitRow.KUERZEL = rowSplit.KUERZEL;
                    if (!rowSplit.IsERSTELLTNull())
                        udSplitRow.ERSTELLT = rowSplit.ERSTELLT;
                    if (!rowSplit.IsPOSNull())
                        udSplitRow.POS = rowSplit.POS;
                    if (!rowSplit.IsLEISTUNGSDATUMNull())
                        udSplitRow.LEISTUNGSDATUM = rowSplit.LEISTUNGSDATUM;
                    // The row is added to the document's split table only after all its columns
                    // are set.
                    udDocIx.Sys_bu_SplitDataTable.AddSYS_BU_SPLITRow(udSplitRow);
                }


                // The split connection is closed inside the booking branch because it is opened
                // only there.
                conAdaptersplit.Close();
            }

            // The main connection is closed on both paths, whether or not a booking row was found.
            conAdapter.Close();

            // Returns the document with the merged index fields and any split rows. The shown code
            // writes nothing back to the database.
            return udDoc;
        }

    }
}
