/*
 * Collects the label/value pairs shown on the workflow detail view for one job. GetJobInfo2_ANG2
 * opens the passed ODBC connection if needed and reads the view manager field list for the job's
 * step. It then reads the job row to pick the source module. For capture documents it loads index
 * values and builds supplier, amount, date, invoice number and cost centre entries, each filtered
 * through CanAddInfo. For UniDocu documents it opens a second connection, reads the target
 * folder's field layout and index values, and hands delivery notes to GetLieferscheinInfos.
 * Results are padded with blank pairs, and errors yield whatever was collected so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Archiv;
using UAManagement.Capture;
using Dralalio.ApproveService;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;
using common_cs;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        /// <summary>
        /// Ermittelt die zusätzlichen Informationen, welche auf der WF-Detailansicht angezeigt werden.
        /// </summary>
        /// <param name="jobInfo">Der Job</param>
        /// <param name="con">Die Connection</param>
        /// <returns>Die Infos</returns>
        public WorkflowExtraInfo[] GetJobInfo2_ANG2(CJobInfo_ANG2 jobInfo, OdbcConnection con)
        {


            // The job's workflow instance ID is the key for every query below: WFSTEPS.WF_ID and
            // SYS_DMS_JOBS.ID.
            string wfID = jobInfo.WF_INSTANCEID;
            // Accumulates the entries in display order. The catch and finally blocks below also
            // read this list, so it is declared outside the try.
            List<WorkflowExtraInfo> infos = new List<WorkflowExtraInfo>();

            // If opening the connection fails, the method returns an empty array rather than
            // throwing, and no queries run.
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
            }
            catch (Exception ex)
            {
                return new WorkflowExtraInfo[0];
            }


            // Defaults to an empty array so the CanAddInfo calls always get a non-null field list,
            // even when no view manager setting exists.
            WFD_FieldInfo[] viewManagerFields = new WFD_FieldInfo[0];


            string viewManagerDF_ID = "";

            // A step code holding several comma-separated codes is cut down to the first one, e.g.
            // "A,B" becomes "A". That is the code used for the WFSTEPS lookup.
            string stepKuerzel = jobInfo.Kuerzel;
            if (jobInfo.Kuerzel.Contains(","))
            {
                string[] parts = jobInfo.Kuerzel.Split(',');
                stepKuerzel = parts[0];
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            // Finds the data field whose ART is 104. Only the first returned row is used, and if
            // none exists the view manager section is skipped.
            cmd.CommandText = "select SYS_ID from WFDATAFIELDS where ART=?";
            cmd.Parameters.AddWithValue("", 104);
            using (OdbcDataReader reader0 = cmd.ExecuteReader())
            {
                if (reader0.Read())
                {
                    viewManagerDF_ID = reader0["SYS_ID"].ToString();
                }
            }
            string viewManagerString = "";


            #region "VIEW_MANAGER"
            // The view manager setting is read only when such a data field is defined. Otherwise
            // viewManagerFields stays empty.
            if (!string.IsNullOrWhiteSpace(viewManagerDF_ID))
            {

                cmd = new OdbcCommand("", con);
                // Reads the value this workflow stores for that data field at the current step. A
                // missing row leaves viewManagerString empty, and parsing is skipped.
                cmd.CommandText = "select DF_VALUE from WFSTEPS where WF_ID=? and KUERZEL=? and DF_ID=?";
                cmd.Parameters.AddWithValue("", wfID);
                cmd.Parameters.AddWithValue("", stepKuerzel);
                cmd.Parameters.AddWithValue("", viewManagerDF_ID);
                using (OdbcDataReader reader1 = cmd.ExecuteReader())
                {
                    if (reader1.Read())
                    {
                        viewManagerString = reader1["DF_VALUE"].ToString();
                    }
                }
                if (!string.IsNullOrWhiteSpace(viewManagerString))
                {
                    WFD_FieldInfo[] viewManagerHiddenFields;
                    bool hideAll;
                    // Splits the stored string into field lists. Only viewManagerFields is used
                    // further on, as the filter passed to every CanAddInfo call in the document
                    // branch.
                    GetViewManagerFieldsFromString(viewManagerString, out viewManagerFields, out viewManagerHiddenFields, out hideAll);
                }
            }
            #endregion




            // Default module, overwritten by SOURCEMODUL once the job row is read.
            UniarchModul modul = UniarchModul.Document;
            cmd = new OdbcCommand("", con);
            // Joins the job to its folder record so one query yields both the job columns and the
            // folder's ID (docUID) used to load index values. If no row matches, neither branch
            // runs, and control reaches the final return after the finally block.
            cmd.CommandText = @"select SYS_DMS_JOBS.*, SYS_DMS_HEFT.ID as docUID from SYS_DMS_JOBS
join SYS_DMS_HEFT on SYS_DMS_HEFT.MAPPEN_ID = SYS_DMS_JOBS.FolderID
where SYS_DMS_JOBS.ID = ? ";

            cmd.Parameters.AddWithValue("", wfID);
            try
            {
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The source module decides which branch builds the entries. A value that
                        // is neither Document nor UniDocu adds nothing here.
                        modul = (UniarchModul)reader["SOURCEMODUL"];

                        if (modul == UniarchModul.Document)
                        {
                            #region Dokument
                            int mand = 0;
                            int kanzlei = 0;
                            int betriebNr = 0;
                            string folderId =string.Empty;

                            // Client, office and company numbers are read as int and are reused to
                            // scope the supplier lookup and the personal account lookups.
                            mand = (int)reader["MANDNR"];
                            kanzlei = (int)reader["KANZLEI"];
                            betriebNr = (int)reader["BETRIEBNR"];
                            folderId = reader["FOLDERID"].ToString();

                            // An empty FOLDERID or folder ID ends the method with null instead of
                            // an array, so callers must handle a null result.
                            if (string.IsNullOrEmpty(folderId)) return null;

                            string docUID = string.Empty;
                            docUID = reader["docUID"].ToString();
                            if (string.IsNullOrEmpty(docUID)) return null;



                            // The reader is closed before cmd is reused on the same connection for
                            // the supplier query, so no reader is still open on it.
                            reader.Close();
                            

                            // Loads the index values of the folder's document. Both DocIndex and
                            // FibuMainIndex, used below, come from this collection.
                            CapIndexCollection indices = new CapIndexCollection(_sysContext.Data.GetBaseSystemContext(), docUID, false, false, false, false, false, true, true, false, false, false, false, false, false, false);
                            indices.Load();

                            // The account index is treated as absent when it is "", "0" or "-1".
                            // In those cases no supplier entry is added and no credit note check
                            // runs.
                            string Konto = indices.DocIndex.GetIndexField("Konto");
                            if (Konto != "" && Konto != "0" && Konto !="-1")
                            {
                                string lifName = string.Empty;
                                // The parameters from the job query are cleared before the command
                                // is reused with five new positional parameters.
                                cmd.Parameters.Clear();
                                // Looks up the supplier name for the account number, scoped by
                                // client, office, company and the current accounting system. If no
                                // row is found, the name stays empty and the entry reads like "
                                // (12345)".
                                cmd.CommandText = "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                                cmd.Parameters.AddWithValue("", mand);
                                cmd.Parameters.AddWithValue("", kanzlei);
                                cmd.Parameters.AddWithValue("", betriebNr);
                                cmd.Parameters.AddWithValue("", (int)(_sysContext.Data.Fibu));
                                cmd.Parameters.AddWithValue("", Konto);
                                OdbcDataReader reader1 = cmd.ExecuteReader();
                                if (reader1.Read())
                                {
                                    lifName = reader1["BEZEICHNUNG"].ToString();
                                }
                                reader1.Close();
                                WorkflowExtraInfo info = new WorkflowExtraInfo();
                                info.Key = "Lieferant";
                                info.Value = lifName + " (" + Konto + ")";
                                // The supplier entry is checked against the view manager under the
                                // field name "KONTO".
                                if (CanAddInfo(viewManagerFields, "KONTO"))
                                    infos.Add(info);
                            }


                            // The amount index name and the credit note rule depend on the
                            // accounting system. DATEV, DATEV_RSA, LEXWARE, BMD and ERGOSOFT share
                            // one rule, SBW has its own, and any other system adds no amount.
                            switch (_sysContext.Data.Fibu)
                            {
                                case FIBU.DATEV:
                                case FIBU.DATEV_RSA:
                                case FIBU.LEXWARE:
                                case FIBU.BMD:
                                case FIBU.ERGOSOFT:

                                    // The amount comes from the "Umsatz" index. When it is empty,
                                    // nothing is shown.
                                    string Belegbetrag = indices.DocIndex.GetIndexField("Umsatz");
                                    if (Belegbetrag != string.Empty)
                                    {
                                        double d = 0.0;

                                        if (!string.IsNullOrEmpty(Belegbetrag))
                                        {
                                            // A negative amount is shown without its sign by
                                            // dropping the first character, e.g. "-12,50" becomes
                                            // "12,50". If parsing fails, d stays 0 and the text is
                                            // kept as it is.
                                            if (double.TryParse(Belegbetrag, out d))
                                            {
                                                if (d < 0)
                                                {
                                                    Belegbetrag = Belegbetrag.Substring(1);
                                                }
                                            }
                                            string Gutschrift = "";
                                            if (Konto != "" && Konto != "0" && Konto != "-1")
                                            {
                                                // A non-numeric account makes TryParse leave idx at
                                                // 0, and that value is then passed to both lookups.
                                                long idx;
                                                long.TryParse(Konto, out idx);
                                                // The account is first looked up with type 2. If
                                                // found, a positive amount is marked "(Gutschrift)".
                                                // If not, it is looked up with type 1, and there a
                                                // negative amount gets the mark. An amount that
                                                // failed to parse (d = 0) is never marked.
                                                UAManagement.Fibu.PersonenKontoInfo deb = UAManagement.Fibu.PersonenKonto.GetById(mand, kanzlei, (int)_sysContext.Data.Fibu, betriebNr, idx, 2, con, false);
                                                if (deb != null)
                                                {
                                                    if (d > 0)
                                                    {
                                                        Gutschrift = "(Gutschrift)";
                                                    }
                                                }
                                                else
                                                {
                                                    UAManagement.Fibu.PersonenKontoInfo kred = UAManagement.Fibu.PersonenKonto.GetById(mand, kanzlei, (int)_sysContext.Data.Fibu, betriebNr, idx, 1, con, false);
                                                    if (kred != null)
                                                    {
                                                        if (d < 0)
                                                        {
                                                            Gutschrift = "(Gutschrift)";
                                                        }
                                                    }

                                                }
                                            }
                                            // The entry is created and filtered under "UMSATZ"
                                            // before the currency is known. The currency and any
                                            // credit note mark are then added to info.Value after
                                            // the Add call.
                                            WorkflowExtraInfo info = new WorkflowExtraInfo();
                                            info.Key = "Betrag";
                                            info.Value = Belegbetrag;
                                            if (CanAddInfo(viewManagerFields, "UMSATZ"))
                                                infos.Add(info);

                                            // Currency and credit note mark are appended only when
                                            // the "Währung" index is not empty, e.g. "12,50 EUR
                                            // (Gutschrift)". With no currency, the mark is dropped
                                            // as well.
                                            string Waehrung = indices.DocIndex.GetIndexField("Währung");
                                            if (Waehrung != "")
                                            {
                                                info.Value += " " + Waehrung + " " + Gutschrift;
                                            }
                                        }

                                        break;
                                    }

                                    break;
                                // For SBW the gross amount index "Brutto" is used. Sign removal
                                // works as in the other case, but the credit note mark comes from
                                // the booking code instead of an account lookup.
                                case FIBU.SBW:
                                    Belegbetrag = indices.DocIndex.GetIndexField("Brutto");
                                    if (Belegbetrag != "")
                                    {
                                        double d = 0.0;
                                        if (!string.IsNullOrEmpty(Belegbetrag))
                                        {

                                            if (double.TryParse(Belegbetrag, out d))
                                            {
                                                if (d < 0)
                                                {
                                                    Belegbetrag = Belegbetrag.Substring(1);
                                                }
                                            }

                                            string Gutschrift = "";
                                            // Booking codes 2, 4, 6 and 8 each map to their own
                                            // credit note or reversal label. Any other code leaves
                                            // the mark empty.
                                            switch (indices.FibuMainIndex.Data.BKZ)
                                            {
                                                case 2:
                                                    Gutschrift = "(Gutschrift)";
                                                    break;
                                                case 4:
                                                    Gutschrift = "(Stornogutschrift)";
                                                    break;
                                                case 6:
                                                    Gutschrift = "(SV-Gutschrift)";
                                                    break;
                                                case 8:
                                                    Gutschrift = "(SV-Storno-Gutschrift)";
                                                    break;
                                            }

                                            WorkflowExtraInfo info = new WorkflowExtraInfo();
                                            info.Key = "Betrag";
                                            info.Value = Belegbetrag;
                                            // Filtered under "BRUTTO". The currency index for SBW
                                            // is "WKZ", and the mark again is appended only when a
                                            // currency is present.
                                            if (CanAddInfo(viewManagerFields, "BRUTTO"))
                                                infos.Add(info);

                                            string Waehrung = indices.DocIndex.GetIndexField("WKZ");
                                            if (Waehrung != "")
                                            {
                                                info.Value += " " + Waehrung + " " + Gutschrift;
                                            }
                                        }
                                    }
                                    break;

                            }


                            // The invoice date is always read from the "Datum" index, but the view
                            // manager name it is checked against is "BELEGDATUM" for SBW and
                            // "DATUM" for all other systems.
                            string Datum = indices.DocIndex.GetIndexField("Datum");
                            if (Datum != "")
                            {
                                if (!string.IsNullOrEmpty(Datum))
                                {
                                    DateTime per = new DateTime(1900, 1, 1);
                                    // The TryParse result is ignored. The formatted value is
                                    // whatever TryParse leaves in per, shown as
                                    // day.month.two-digit year in the context's culture.
                                    DateTime.TryParse(Datum, out per);
                                    WorkflowExtraInfo info = new WorkflowExtraInfo();
                                    info.Key = "Rechnungsdatum";
                                    info.Value = per.ToString("dd.MM.yy", _sysContext.Data.CurrentCultureInfo);
                                    string fieldName = "DATUM";
                                    if (_sysContext.Data.Fibu == FIBU.SBW)
                                        fieldName = "BELEGDATUM";
                                    if (CanAddInfo(viewManagerFields, fieldName))
                                        infos.Add(info);
                                }
                            }


                            // The invoice number index is "Belegfeld 1" for the DATEV-style
                            // systems and "Beleg/2" for SBW. Any other accounting system adds no
                            // invoice number.
                            switch (_sysContext.Data.Fibu)
                            {
                                case FIBU.DATEV:
                                case FIBU.DATEV_RSA:
                                case FIBU.LEXWARE:
                                case FIBU.BMD:
                                case FIBU.ERGOSOFT:
                                    string Rgnr = indices.DocIndex.GetIndexField("Belegfeld 1");
                                    if (Rgnr != "")
                                    {
                                        if (!string.IsNullOrEmpty(Rgnr))
                                        {
                                            WorkflowExtraInfo info = new WorkflowExtraInfo();
                                            info.Key = "Rechnungsnummer";
                                            info.Value = Rgnr;
                                            if (CanAddInfo(viewManagerFields, "BELEGFELD 1"))
                                                infos.Add(info);
                                        }
                                    }
                                    break;
                                case FIBU.SBW:
                                    Rgnr = indices.DocIndex.GetIndexField("Beleg/2");
                                    if (Rgnr != "")
                                    {
                                        if (!string.IsNullOrEmpty(Rgnr))
                                        {
                                            WorkflowExtraInfo info = new WorkflowExtraInfo();
                                            info.Key = "Rechnungsnummer";
                                            info.Value = Rgnr;
                                            if (CanAddInfo(viewManagerFields, "BELEG/2"))
                                                infos.Add(info);
                                        }
                                    }
                                    break;
                            }

                            // Both cost centre indices are added under their own names whenever
                            // they are non-empty and allowed by the view manager.
                            string kost1 = indices.DocIndex.GetIndexField("Kost 1");
                            if (kost1 != "")
                            {
                                if (!string.IsNullOrEmpty(kost1))
                                {
                                    WorkflowExtraInfo info = new WorkflowExtraInfo();
                                    info.Key = "Kost 1";
                                    info.Value = kost1;
                                    if (CanAddInfo(viewManagerFields, "KOST 1"))
                                        infos.Add(info);
                                }
                            }
                            string kost2 = indices.DocIndex.GetIndexField("Kost 2");
                            if (kost2 != "")
                            {
                                if (!string.IsNullOrEmpty(kost2))
                                {
                                    WorkflowExtraInfo info = new WorkflowExtraInfo();
                                    info.Key = "Kost 2";
                                    info.Value = kost2;
                                    if (CanAddInfo(viewManagerFields, "KOST 2"))
                                        infos.Add(info);

                                }
                            }

                            // Pads the document result with blank pairs up to six entries, e.g.
                            // four entries get two blanks. A list that already has six or more is
                            // returned unchanged.
                            if (infos.Count < 6)
                            {
                                int diff = 6 - infos.Count;
                                for (int i = 0; i < diff; i++)
                                {
                                    WorkflowExtraInfo info = new WorkflowExtraInfo();
                                    info.Key = "";
                                    info.Value = "";
                                    infos.Add(info);
                                }

                            }

                            return infos.ToArray();
                            
                            #endregion


                        }
                        else if (modul == UniarchModul.UniDocu)
                        {
                            string aro=string.Empty;
                            string docUID=string.Empty;
                            bool isLs =false;
                            UAManagement.Archiv.FeldInfo[] fields = null;


                            // UniDocu data sits in a separate database, so a second connection is
                            // opened from ConnStrUD and disposed when the branch ends. The passed
                            // connection is not used here.
                            using (OdbcConnection udDienste = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                            {
                                udDienste.Open();



                                cmd = new OdbcCommand("", udDienste);
                                // Reads the job's folder ID and target folder code from the
                                // UniDocu database. If no row matches, both stay empty strings and
                                // are still passed to the lookups below.
                                cmd.CommandText = @"select SYS_DMS_HEFT.ID, SYS_DMS_HEFT.ZIELARO from SYS_DMS_JOBS 
join SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = sys_dms_heft.MAPPEN_ID
where SYS_DMS_JOBS.ID =?";
                                cmd.Parameters.AddWithValue("", wfID);
                                using (OdbcDataReader reader1 = cmd.ExecuteReader())
                                {
                                    if (reader1.Read())
                                    {
                                        aro =  reader1["ZIELARO"].ToString();
                                        docUID = reader1["ID"].ToString();
                                    }
                                }


                                // Gets the field definitions of the target folder.
                                fields = Feld.GetByOrdner(aro, udDienste,true,true);
                                if(fields!=null )
                                {
                                    // The fields are sorted by YA, then by XA. This order decides
                                    // which entries survive the cap of six further down.
                                    FeldInfo[] ff= fields.OrderBy(c => c.YA).ThenBy(c => c.XA).ToArray();
                                    fields = ff;
                                }

                                CDocumentData doc = Document.GetById(docUID, udDienste);
                                

                                // Delivery note handling depends on the target folder stored on
                                // the document itself. If the document is not found, isLs stays
                                // false.
                                if(doc!=null )
                                    isLs = CHelpers.IsLieferschein(doc.ZIELARO);

                                // Without field definitions no index values are shown, and the
                                // result is just padded with blanks to six.
                                if (fields == null)
                                {
                                    if (infos.Count < 6)
                                    {
                                        int diff = 6 - infos.Count;
                                        for (int i = 0; i < diff; i++)
                                        {
                                            WorkflowExtraInfo info = new WorkflowExtraInfo();
                                            info.Key = "";
                                            info.Value = "";
                                            infos.Add(info);
                                        }

                                    }
                                    return infos.ToArray();
                                }


                                UDDocIndex index = new UDDocIndex(_sysContext);
                                index.LoadFromDB(docUID);
                                if(isLs)
                                {
                                    // Delivery notes get their entries from GetLieferscheinInfos.
                                    // There the folder name is appended last and only if room
                                    // remains.
                                    WorkflowExtraInfo[] infs=GetLieferscheinInfos(fields, index.IndexFields);
                                    if (infs.Length != 0)
                                        infos.AddRange(infs);
                                }
                                else
                                {
                                    // For other documents the folder description, resolved from
                                    // the SYS_ARO index, comes first. It is added only when the
                                    // value is not blank.
                                    if(index.IndexFields.ContainsKey("SYS_ARO"))
                                    {
                                        if(!string.IsNullOrWhiteSpace(index.IndexFields["SYS_ARO"]))
                                        {

                                            string name = CHelpers.GetARODescriptionFromInterARO(index.IndexFields["SYS_ARO"], udDienste);
                                            WorkflowExtraInfo work=new WorkflowExtraInfo();
                                            work.Key="Ordner";
                                            work.Value = name;
                                            infos.Add(work);
                                        }
                                            
                                    }

                                    // The project assignment is added whenever its key exists,
                                    // even if its value is empty.
                                    if (index.IndexFields.ContainsKey("SYS_PRUEF_PRJ_NAME"))
                                    {
                                        KeyValuePair<string, string> kvp = index.IndexFields.Where(c => c.Key == "SYS_PRUEF_PRJ_NAME").FirstOrDefault();
                                        WorkflowExtraInfo work = new WorkflowExtraInfo();
                                        work.Key = "Projektzuordnung";
                                        work.Value = kvp.Value;
                                        infos.Add(work);
                                    }



                                    // Walks the folder fields in layout order and adds only those
                                    // that have an index value. ContainsKey runs first, so the
                                    // lookup below always finds the pair.
                                    foreach (FeldInfo field in fields)
                                    {

                                        if (index.IndexFields.ContainsKey(field.Name))
                                        {
                                            KeyValuePair<string, string> kvp = index.IndexFields.Where(c => c.Key == field.Name).FirstOrDefault();
                                            // Fields with ART 14 are shown as dates in dd.MM.yyyy.
                                            // A value that does not parse, or that equals the 1900
                                            // sentinel, is left out.
                                            if (field != null && field.ART == 14)
                                            {
                                                DateTime dtVal = new DateTime(1900, 1, 1);
                                                DateTime dtTestVal = new DateTime(1900, 1, 1);
                                                DateTime.TryParse(kvp.Value, out dtVal);
                                                if (dtVal != dtTestVal && dtVal != DateTime.MinValue)
                                                {
                                                    WorkflowExtraInfo work = new WorkflowExtraInfo();
                                                    work.Key = kvp.Key;
                                                    work.Value = dtVal.ToString("dd.MM.yyyy", _sysContext.Data.CurrentCultureInfo);
                                                    infos.Add(work);
                                                }
                                            }
                                            else
                                            {
                                                // Other fields are shown with their raw text unless
                                                // the value is blank or the key is ARCHIVID, A_NAME,
                                                // HEFTNAME or SH, compared in upper case.
                                                if (!string.IsNullOrWhiteSpace(index.IndexFields[field.Name]) && kvp.Key.ToUpper() != "ARCHIVID" && kvp.Key.ToUpper() != "A_NAME" && kvp.Key.ToUpper() != "HEFTNAME")
                                                {
                                                    if (kvp.Key.ToUpper() != "SH")
                                                    {
                                                        WorkflowExtraInfo work = new WorkflowExtraInfo();
                                                        work.Key = kvp.Key;
                                                        work.Value = kvp.Value;
                                                        infos.Add(work);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                // Keeps at most the first six entries, so folder and project
                                // entries take priority over the fields.
                                infos = infos.Take(6).ToList();

                                // Pads from a base of seven: with four entries, three blanks are
                                // added and seven are returned. A list already holding six is left
                                // at six.
                                if (infos.Count < 6)
                                {
                                    int diff = 7 - infos.Count;
                                    for (int i = 0; i < diff; i++)
                                    {
                                        WorkflowExtraInfo info = new WorkflowExtraInfo();
                                        info.Key = "";
                                        info.Value = "";
                                        infos.Add(info);
                                    }

                                }

                                return infos.ToArray(); 
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure after the connection is open, from a query, a cast or an index load,
                // returns the entries collected up to that point instead of throwing.
                return infos.ToArray();
            }
            finally
            {
                // Runs on every exit from the try. When neither branch returned, control reaches
                // the final return below, and that result is seven blank pairs.
                if (infos.Count < 7)
                {
                    int diff = 7 - infos.Count;
                    for (int i = 0; i < diff; i++)
                    {
                        WorkflowExtraInfo info = new WorkflowExtraInfo();
                        info.Key = "";
                        info.Value = "";
                        infos.Add(info);
                    }

                }
            }

            return infos.ToArray(); 
        
        }
        /// <summary>
        /// Erstellt die Informationem aus der Zusammenstellung der Felder, welche auf der WF-Detailansicht angezeigt werden
        /// </summary>
        /// <param name="feldInfos">Die Felder</param>
        /// <param name="indexFields">Die Indexwerte</param>
        /// <returns>Die Infos</returns>
        private WorkflowExtraInfo[] GetLieferscheinInfos(FeldInfo[] feldInfos, Dictionary<string, string> indexFields)
        {
            // Builds the entries of a delivery note from the folder fields, in the order given,
            // and does not cap the count. The caller's Take(6) does that.
            List<WorkflowExtraInfo> infos = new List<WorkflowExtraInfo>();

            foreach (FeldInfo fInfo in feldInfos)
            {
                // Dictionary keys are unique, so at most one pair matches. A field with no index
                // value yields a default pair whose key and value are null.
                KeyValuePair<string, string> kvp = indexFields.Where(c => c.Key == fInfo.Name).SingleOrDefault();

                // ART 14 fields are dates. A missing or unparsable value gives DateTime.MinValue,
                // and like the 1900 sentinel it is not shown.
                if (fInfo.ART == 14)
                {
                    DateTime dtVal = new DateTime(1900, 1, 1);
                    DateTime dtTestVal = new DateTime(1900, 1, 1);
                    DateTime.TryParse(kvp.Value, out dtVal);
                    if (dtVal != dtTestVal && dtVal != DateTime.MinValue)
                    {
                        WorkflowExtraInfo work = new WorkflowExtraInfo();
                        work.Key = kvp.Key;
                        work.Value = dtVal.ToString("dd.MM.yyyy", _sysContext.Data.CurrentCultureInfo);
                        infos.Add(work);

                    }
                }
                else
                {
                    // A missing field has a null value, so the blank check stops the evaluation
                    // before kvp.Key.ToUpper() is reached with a null key. The same four keys are
                    // excluded as in the main method.
                    if (!string.IsNullOrWhiteSpace(kvp.Value) && kvp.Key.ToUpper() != "ARCHIVID" && kvp.Key.ToUpper() != "A_NAME" && kvp.Key.ToUpper() != "HEFTNAME")
                    {
                        if (kvp.Key.ToUpper() != "SH")
                        {
                            WorkflowExtraInfo work = new WorkflowExtraInfo();
                            work.Key = kvp.Key;
                            work.Value = kvp.Value;
                            infos.Add(work);
                        }
                    }
                }

            }
            // The folder name is added only while fewer than six entries exist, so it is not shown
            // when the fields already fill the view.
            if (infos.Count < 6)
            {
                KeyValuePair<string, string> kvp = indexFields.Where(c => c.Key == "SYS_ARO").SingleOrDefault();

                if (!string.IsNullOrWhiteSpace(kvp.Value))
                {
                    WorkflowExtraInfo work = new WorkflowExtraInfo();

                    // Opens its own UniDocu connection just to resolve the SYS_ARO value into a
                    // folder description, and disposes it after the single lookup.
                    using (OdbcConnection udDienste = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        udDienste.Open();
                        string name = CHelpers.GetARODescriptionFromInterARO(kvp.Value, udDienste);
                        work.Key = "Ordner";
                        work.Value = name;
                        infos.Add(work);
                    }
                }
            }

            return infos.ToArray();

        }
    }
}
