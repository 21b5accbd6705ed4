/*
 * Turns a workflow job's document index into display key/value pairs, and relays lock-state
 * requests and archived-workflow queries for the workflow manager. For a job, GetJobInfo1_ANG2
 * reads the source module and document ID from the DMS job tables. It then loads the document's
 * index and emits pairs for supplier, amount, date, invoice number and cost centres (FiBu) or for
 * the folder's fields (Archive), padded with blank pairs to a fixed length. The lock methods check
 * CheckWorkflowService, call the service from GetApproveService and report failures inside the
 * returned LockedResult. GetArchivedWorkflows builds a parameterised SYS_WF_ARC query from admin
 * rights, view flags and optional instance IDs, then enriches each row over the same connection.
 * All of them read connection strings, accounting system, flags and culture from _sysContext.
 */
namespace Dralalio
{
  using System;
  using System.Collections.Generic;
  using System.ServiceModel;
  using System.Data.Odbc;
  using Dralalio.ApproveService;
  using Dralalio.Common;
  using UAManagement;
  using UAManagement.Fibu;
  using Newtonsoft.Json;
  using common_cs;
  using System.Linq;
  using Microsoft.Reporting.WinForms;
  using System.Drawing.Drawing2D;

  public partial class WorkflowManager
  {
    /// <summary>
    /// Collects display pairs for the job with ID sWFInstanceId. con is opened here if needed and
    /// never closed, so the caller keeps ownership; if opening throws, an empty array is returned.
    /// FiBu yields exactly six pairs, Archive six or seven, a missing job row or other module
    /// seven, an exception the unpadded partial list, and an empty folder or document ID null.
    /// </summary>
    public WorkflowExtraInfo[] GetJobInfo1_ANG2(string sWFInstanceId, OdbcConnection con)
    {
      List<WorkflowExtraInfo> listInfos = new List<WorkflowExtraInfo>();
      try
      {
        if (!(con.State == System.Data.ConnectionState.Open))
        {
          con.Open();
        }
      }
      catch (Exception)
      {
        return new WorkflowExtraInfo[0];
      }

      // um is overwritten from SOURCEMODUL whenever a job row exists.
      UniarchModul um = UniarchModul.FiBu;
      OdbcCommand odbcComJob = new OdbcCommand("", con);
      // The join adds the ID of the SYS_DMS_HEFT entry whose MAPPEN_ID equals the job's FolderID;
      // that ID is the document loaded below, and no matching heft means no row.
      odbcComJob.CommandText = "select SYS_DMS_JOBS.*, SYS_DMS_HEFT.ID as docUID from SYS_DMS_JOBS\r\n" +
                               "join SYS_DMS_HEFT on SYS_DMS_HEFT.MAPPEN_ID = SYS_DMS_JOBS.FolderID\r\n" +
                               "where SYS_DMS_JOBS.ID = ? ";
      // ODBC placeholders are positional, so the name stays empty and order alone binds the
      // values.
      odbcComJob.Parameters.AddWithValue("", sWFInstanceId);
      try
      {
        using (OdbcDataReader reader = odbcComJob.ExecuteReader())
        {
          if (reader.Read())
          {
            // Only FiBu and Archive are handled; any other module falls through to the padded
            // return at the end.
            um = (UniarchModul)((int)reader["SOURCEMODUL"]);
            if (um == UniarchModul.FiBu)
            {
              int lMandNr = 0;
              int lKanzlei = 0;
              int lBetriebNr = 0;
              string sFolderId = string.Empty;

              lMandNr = (int)reader["MANDNR"];
              lKanzlei = (int)reader["KANZLEI"];
              lBetriebNr = (int)reader["BETRIEBNR"];
              sFolderId = reader["FOLDERID"].ToString();

              // An empty folder or document ID returns null; the finally block still runs but
              // cannot change that result.
              if (string.IsNullOrEmpty(sFolderId))
              {
                return null;
              }

              string sDocId = string.Empty;
              sDocId = reader["docUID"].ToString();
              if (string.IsNullOrEmpty(sDocId))
              {
                return null;
              }


              // The reader is closed so odbcComJob can run the supplier query on the same
              // connection; the enclosing using later disposes an already closed reader.
              if (reader != null && !reader.IsClosed) { reader.Close(); }

              // Loads the index values stored for sDocId; later lookups read UdIndex.DocIndex and,
              // for DORRINEX, UdIndex.FibuMainIndex.
              var UdIndex = new UACommon.ExtendedDocIndex.CapIndexCollection(_sysContext.Data.GetBaseSystemContext(), sDocId, false, false, false, false, false, true, true, false, false, false, false, false, false, false);

              UdIndex.Load();

              string sNr = UdIndex.DocIndex.GetIndexField("Konto");
              // "", "0" and "-1" all mean no account, so both the supplier pair and the
              // credit-note check are skipped.
              if (sNr != "" && sNr != "0" && sNr != "-1")
              {
                string sLiefName = string.Empty;
                odbcComJob.Parameters.Clear();
                // The lookup is scoped by client, office, company, accounting system and account;
                // with no match the pair is still added with an empty name, e.g. " (70001)".
                odbcComJob.CommandText = "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                odbcComJob.Parameters.AddWithValue("", lMandNr);
                odbcComJob.Parameters.AddWithValue("", lKanzlei);
                odbcComJob.Parameters.AddWithValue("", lBetriebNr);
                odbcComJob.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);
                odbcComJob.Parameters.AddWithValue("", sNr);
                using (OdbcDataReader readLief = odbcComJob.ExecuteReader())
                {
                  if (readLief.Read())
                  {
                    sLiefName = readLief["BEZEICHNUNG"].ToString();
                  }
                }
                var extraInfo = new WorkflowExtraInfo();
                extraInfo.Key = "Lieferant";
                extraInfo.Value = $"{sLiefName} ({sNr})";
                listInfos.Add(extraInfo);
              }

              // The amount comes from "Umsatz" for these five systems and from "Brutto" for
              // DORRINEX; any other system adds no amount pair.
              switch (_sysContext.Data.Fibu)
              {
                case Context.FIBU.DATEV_RW:
                case Context.FIBU.DATEV_OBE:
                case Context.FIBU.DRS:
                case Context.FIBU.BMD:
                case Context.FIBU.SAGE:
                  {
                    string sBetrag = UdIndex.DocIndex.GetIndexField("Umsatz");
                    if (sBetrag != string.Empty)
                    {
                      double dBetr = 0;
                      if (!string.IsNullOrEmpty(sBetrag))
                      {
                        // Only the display string loses its sign, while dBetr keeps it for the
                        // credit-note check: "-250,00" parsed under a comma-decimal culture gives
                        // -250 and is shown as "250,00". If parsing fails, dBetr stays 0 and no
                        // suffix is set.
                        if (double.TryParse(sBetrag, out dBetr))
                        {
                          if (dBetr < 0)
                          {
                            sBetrag = sBetrag.Substring(1);
                          }
                        }
                        string sZusatz = "";

                        //prüfen ob gutschrf oder nicht 
                        if ((sNr != "") && (sNr != "0") && (sNr != "-1"))
                        {
                          long laNr;
                          var b = long.TryParse(sNr, out laNr);
                          // The account is looked up with kind 2 first and with kind 1 only if
                          // that finds nothing; the sign that marks a credit note is positive for
                          // the first and negative for the second. laNr is 0 when sNr is not
                          // numeric.
                          PersonenKontoInfo lbRet = PersonenKonto.GetById(lMandNr, lKanzlei,
                                                        (int)_sysContext.Data.Fibu,
                                                       lBetriebNr,
                                                      laNr,
                                                      2,
                                                      con,
                                                      false);
                          if (lbRet != null)
                          {
                            //kreditor positiv  -> gutschrift
                            if (dBetr > 0)
                            {
                              sZusatz = "(Gutschrift)";
                            }
                          }
                          else
                          {
                            PersonenKontoInfo liRet = PersonenKonto.GetById(lMandNr, lKanzlei,
                                                        (int)_sysContext.Data.Fibu,
                                                         lBetriebNr,
                                                        laNr,
                                                        1,
                                                        con,
                                                        false);
                            if (liRet != null)
                            {
                              //Debitor negativ -> Gutschrift
                              if (dBetr < 0)
                              {
                                sZusatz = "(Gutschrift)";
                              }
                            }
                          }
                        }

                        // The pair is added before the currency is appended; the list holds the
                        // same object, so the later append still shows in the result.
                        var extraInfo = new WorkflowExtraInfo();
                        extraInfo.Key = "Betrag";
                        extraInfo.Value = sBetrag;
                        listInfos.Add(extraInfo);

                        string sWkz = UdIndex.DocIndex.GetIndexField("Währung");
                        if (sWkz != "")
                        {
                          // Currency and suffix are appended only when a currency exists, so
                          // without one the suffix is dropped. With "250,00", "EUR" and no suffix,
                          // the value is "250,00 EUR " including the trailing space.
                          extraInfo.Value += " " + sWkz + " " + sZusatz;
                        }
                      }
                    }
                  }
                  break;
                case Context.FIBU.DORRINEX:
                  string sBrut = UdIndex.DocIndex.GetIndexField("Brutto");
                  if (sBrut != "")
                  {
                    double dBetr = 0;
                    if (!string.IsNullOrEmpty(sBrut))
                    {
                      if (double.TryParse(sBrut, out dBetr))
                      {
                        if (dBetr < 0)
                        {
                          sBrut = sBrut.Substring(1);
                        }
                      }

                      string sZusatz = "";
                      // DORRINEX takes the suffix from BKZ rather than an account lookup: 2, 4, 6
                      // and 8 map to the four credit-note labels, and any other value leaves it
                      // empty.
                      switch (UdIndex.FibuMainIndex.Data.BKZ)
                      {
                        case 2:
                          sZusatz = "(Gutschrift)";
                          break;
                        case 4:
                          sZusatz = "(Stornogutschrift)";
                          break;
                        case 6:
                          sZusatz = "(SV-Gutschrift)";
                          break;
                        case 8:
                          sZusatz = "(SV-Storno-Gutschrift)";
                          break;
                      }

                      var extraInfo = new WorkflowExtraInfo();
                      extraInfo.Key = "Betrag";
                      extraInfo.Value = sBrut;
                      listInfos.Add(extraInfo);

                      // DORRINEX keeps the currency in "WKZ"; the append rule is the same as
                      // above.
                      string sWkz = UdIndex.DocIndex.GetIndexField("WKZ");
                      if (sWkz != "")
                      {
                        extraInfo.Value += " " + sWkz + " " + sZusatz;
                      }
                    }
                  }
                  break;
              }

              string sDatum = UdIndex.DocIndex.GetIndexField("Datum");
              if (sDatum != "")
              {
                if (!string.IsNullOrEmpty(sDatum))
                {
                  // On failure DateTime.TryParse sets the out value to DateTime.MinValue,
                  // replacing this default, so an unreadable date shows as "01.01.01" with the
                  // two-digit year format.
                  DateTime dBelegDatum = new DateTime(1900, 1, 1);
                  DateTime.TryParse(sDatum, out dBelegDatum);

                  var extraInfo = new WorkflowExtraInfo();
                  extraInfo.Key = "Rechnungsdatum";
                  extraInfo.Value = dBelegDatum.ToString("dd.MM.yy", _sysContext.Data.CurrentCultureInfo);
                  listInfos.Add(extraInfo);
                }
              }

              switch (_sysContext.Data.Fibu)
              {
                case Context.FIBU.DATEV_RW:
                case Context.FIBU.DATEV_OBE:
                case Context.FIBU.DRS:
                case Context.FIBU.BMD:
                case Context.FIBU.SAGE:
                  {
                    // The invoice number comes from "Belegfeld 1" for these systems and from
                    // "Beleg/2" for DORRINEX.
                    string sRg = UdIndex.DocIndex.GetIndexField("Belegfeld 1");
                    if (sRg != "")
                    {
                      if (!string.IsNullOrEmpty(sRg))
                      {
                        var extraInfo = new WorkflowExtraInfo();
                        extraInfo.Key = "Rechnungsnummer";
                        extraInfo.Value = sRg;
                        listInfos.Add(extraInfo);
                      }
                    }
                  }
                  break;
                case Context.FIBU.DORRINEX:
                  string sArt2 = UdIndex.DocIndex.GetIndexField("Beleg/2");
                  if (sArt2 != "")
                  {
                    if (!string.IsNullOrEmpty(sArt2))
                    {
                      var extraInfo = new WorkflowExtraInfo();
                      extraInfo.Key = "Rechnungsnummer";
                      extraInfo.Value = sArt2;
                      listInfos.Add(extraInfo);
                    }
                  }
                  break;
              }

              // Cost centres are read for every accounting system.
              string sKost1 = UdIndex.DocIndex.GetIndexField("Kost 1");
              if (sKost1 != "")
              {
                if (!string.IsNullOrEmpty(sKost1))
                {
                  var extraInfo = new WorkflowExtraInfo();
                  extraInfo.Key = "Kost 1";
                  extraInfo.Value = sKost1;
                  listInfos.Add(extraInfo);
                }
              }

              string sKost2 = UdIndex.DocIndex.GetIndexField("Kost 2");
              if (sKost2 != "")
              {
                if (!string.IsNullOrEmpty(sKost2))
                {
                  var extraInfo = new WorkflowExtraInfo();
                  extraInfo.Key = "Kost 2";
                  extraInfo.Value = sKost2;
                  listInfos.Add(extraInfo);
                }
              }

              // Pads to a fixed six pairs: with supplier, amount and date present, three blank
              // pairs are appended. At most six pairs can be added above, so FiBu always returns
              // six.
              if (listInfos.Count < 6)
              {
                for (int a = 0, iMissing = 6 - listInfos.Count; a < iMissing; a++)
                {
                  var extraInfo = new WorkflowExtraInfo();
                  extraInfo.Key = "";
                  extraInfo.Value = "";
                  listInfos.Add(extraInfo);
                }
              }

              return listInfos.ToArray();
            }
            else if (um == UniarchModul.Archive)
            {
              string sArcTabId = string.Empty;
              string sDocId = string.Empty;
              UAManagement.Archiv.FeldInfo[] fields = null;
              // Archive jobs reread the heft ID and its target folder ZIELARO on a separate
              // connection from ConnStrUD; con is unused here, and namecon is disposed when the
              // block ends.
              using (OdbcConnection namecon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
              {
                namecon.Open();
                odbcComJob = new OdbcCommand("", namecon);
                odbcComJob.CommandText = "select SYS_DMS_HEFT.ID, SYS_DMS_HEFT.ZIELARO from SYS_DMS_JOBS \r\n" +
                                         "join SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = sys_dms_heft.MAPPEN_ID\r\n" +
                                         "where SYS_DMS_JOBS.ID =?";
                odbcComJob.Parameters.AddWithValue("", sWFInstanceId);

                using (OdbcDataReader readerzielaro = odbcComJob.ExecuteReader())
                {
                  if (readerzielaro.Read())
                  {
                    sArcTabId = readerzielaro["ZIELARO"].ToString();
                    sDocId = readerzielaro["ID"].ToString();
                  }
                }

                // The folder's field definitions are needed to recognise date fields by ART;
                // without them, six blank pairs are returned.
                fields = UAManagement.Archiv.Feld.GetByOrdner(sArcTabId, namecon, true, true);
                if (fields == null)
                {
                  if (listInfos.Count < 6)
                  {
                    for (int a = 0, iMissing = 6 - listInfos.Count; a < iMissing; a++)
                    {
                      var extraInfo = new WorkflowExtraInfo();
                      extraInfo.Key = "";
                      extraInfo.Value = "";
                      listInfos.Add(extraInfo);
                    }
                  }
                  return listInfos.ToArray();
                }

                UDDocIndex uDDocIndex = new UDDocIndex(_sysContext);
                // Each index field yields at most one pair, since the three branches are
                // exclusive; a field matching none of them is skipped.
                uDDocIndex.LoadFromDB(sDocId);
                foreach (var kvp in uDDocIndex.IndexFields)
                {
                  // SingleOrDefault throws if two definitions share a name; the outer catch then
                  // returns the pairs gathered so far without padding.
                  UAManagement.Archiv.FeldInfo curField = fields.Where(c => c.Name == kvp.Key).SingleOrDefault();

                  // The raw SYS_ARO value is replaced by its folder description under the key
                  // "Ordner".
                  if (kvp.Key == "SYS_ARO" && !string.IsNullOrWhiteSpace(kvp.Value))
                  {
                    string sArtName = CHelpers.GetARODescriptionFromInterARO(kvp.Value, namecon);
                    var extraInfo = new WorkflowExtraInfo();
                    extraInfo.Key = "Ordner";
                    extraInfo.Value = sArtName;
                    listInfos.Add(extraInfo);
                    continue;
                  }
                  else if (curField != null && curField.ART == 14) // Datum
                  {
                    DateTime dBelegDatum = new DateTime(1900, 1, 1);
                    DateTime dStnDate = new DateTime(1900, 1, 1);

                    // A parse failure is mapped back to the 1900 value, which is then skipped, so
                    // unparseable dates and 1900-01-01 add nothing. Dates here keep a four-digit
                    // year, unlike the FiBu path.
                    if (!DateTime.TryParse(kvp.Value, out dBelegDatum))
                      dBelegDatum = dStnDate;

                    if (dBelegDatum != dStnDate)
                    {
                      var extraInfo = new WorkflowExtraInfo();
                      extraInfo.Key = kvp.Key;
                      extraInfo.Value = dBelegDatum.ToString("dd.MM.yyyy", _sysContext.Data.CurrentCultureInfo);
                      listInfos.Add(extraInfo);
                      continue;
                    }
                  }
                  else
                  {
                    // Empty values and the four listed keys, compared case-insensitively via
                    // ToUpper, are left out.
                    if (!string.IsNullOrWhiteSpace(kvp.Value)
                        && kvp.Key.ToUpper() != "ARCHIVID"
                        && kvp.Key.ToUpper() != "A_NAME"
                        && kvp.Key.ToUpper() != "HEFTNAME"
                        && kvp.Key.ToUpper() != "SH")
                    {
                      var extraInfo = new WorkflowExtraInfo();
                      extraInfo.Key = kvp.Key;
                      extraInfo.Value = kvp.Value;
                      listInfos.Add(extraInfo);
                      continue;
                    }
                  }
                }

                // Only the first six pairs are kept, in index-field order.
                listInfos = listInfos.Take(6).ToList();

                // The padding target is seven while the check is below six: three pairs become
                // seven, and exactly six stay six.
                if (listInfos.Count < 6)
                {
                  for (int a = 0, iMissing = 7 - listInfos.Count; a < iMissing; a++)
                  {
                    var extraInfo = new WorkflowExtraInfo();
                    extraInfo.Key = "";
                    extraInfo.Value = "";
                    listInfos.Add(extraInfo);
                  }
                }
                return listInfos.ToArray();
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // Any exception in a query or the index loading returns the pairs gathered so far; the
        // array is built before the finally block runs, so it is not padded.
        return listInfos.ToArray();
      }
      finally
      {
        // This padding reaches only the return at the end, used when no job row exists or the
        // module is neither FiBu nor Archive; every earlier return has already built its array.
        if (listInfos.Count < 7)
        {
          for (int a = 0, iMissing = 7 - listInfos.Count; a < iMissing; a++)
          {
            var extraInfo = new WorkflowExtraInfo();
            extraInfo.Key = "";
            extraInfo.Value = "";
            listInfos.Add(extraInfo);
          }
        }
      }
      return listInfos.ToArray();
    }

    /// <summary>
    /// Forwards a lock or unlock request to the approve service. When CheckWorkflowService fails,
    /// LockState becomes SERVER_NOT_AVAILABLE and the thrown exception only carries its message
    /// into Error, so callers must check both fields.
    /// </summary>
    public LockedResult SetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor, bool bState, bool bUseDeputy = false, bool bWriteHistoryParallelWarning = false)
    {
      LockedResult lrState = new LockedResult();
      try
      {
        if (!CheckWorkflowService())
        {
          lrState.LockState = LockedResult.LockStates.SERVER_NOT_AVAILABLE;
          throw new Exception("Der WorkflowService steht nicht zur Verfügung.");
        }

        IApproveService approveSv = GetApproveService();
        // The service result replaces lrState entirely; if the call throws, the returned object is
        // the fresh one with just Error set.
        lrState = approveSv.SetLockedState(sWFInstanceID, sKennung, sHeader, sEditor, bState, bUseDeputy, bWriteHistoryParallelWarning);
        Disconnect(approveSv);
      }
      catch (Exception ex)
      {
        lrState.Error = new CManageError(ex.Message);
      }
      return lrState;
    }

    /// <summary>
    /// Follows SetLockedState but only reads the lock state; errors come back in Error instead of
    /// being thrown.
    /// </summary>
    public LockedResult GetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor)
    {
      LockedResult lrState = new LockedResult();
      try
      {
        if (!CheckWorkflowService())
        {
          lrState.LockState = LockedResult.LockStates.SERVER_NOT_AVAILABLE;
          throw new Exception("Der WorkflowService steht nicht zur Verfügung.");
        }

        IApproveService approveSv = GetApproveService();
        lrState = approveSv.GetLockedState(sWFInstanceID, sKennung, sHeader, sEditor);
        Disconnect(approveSv);
      }
      catch (Exception ex)
      {
        lrState.Error = new CManageError(ex.Message);
      }
      return lrState;
    }

    /// <summary>
    /// Passing null for the ID list means no instance filter.
    /// </summary>
    public CWFArchivInstanceInfo[] GetArchivedWorkflows(string sAbsender)
    {

      return GetArchivedWorkflows(sAbsender, null);
    }

    /// <summary>
    /// Returns archived workflows visible to sAbsender, optionally limited to given instance IDs.
    /// An empty ID array returns nothing without touching the database, and a failed connection
    /// open also returns an empty array.
    /// </summary>
    public CWFArchivInstanceInfo[] GetArchivedWorkflows(string sAbsender, string[] sWFInstanceIds)
    {
      List<CWFArchivInstanceInfo> lstWFs = new List<CWFArchivInstanceInfo>();
      if (sWFInstanceIds != null && sWFInstanceIds.Length == 0)
      {
        return lstWFs.ToArray();
      }

      OdbcConnection oCon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
      try
      {
        oCon.Open();
      }
      catch (Exception)
      {
        return lstWFs.ToArray();
      }


      // The admin view applies only when the context enables it and one of sAbsender's groups is
      // named exactly "Administratoren".
      List<string> sGroupNames = GetGroupsFromKuerzel(sAbsender, oCon);
      var admins = sGroupNames.Where(c => c.Equals("Administratoren"));

      OdbcCommand odbcCom = null;
      string sqlWFInstIds = "";
      if (sWFInstanceIds != null && sWFInstanceIds.Length > 0)
      {
        sqlWFInstIds = " and (WF_INSTANCEID=?";
        // One placeholder per ID: for three IDs the clause is " and (WF_INSTANCEID=? OR
        // WF_INSTANCEID=? OR WF_INSTANCEID=?)". Skip(1) accounts for the placeholder in the
        // opening part.
        sqlWFInstIds += string.Concat(sWFInstanceIds.Skip(1).Select(i => " OR WF_INSTANCEID=?")) + ")";
      }
      else
        sqlWFInstIds = "";

      if (_sysContext.Data.WorkflowMonitor_AdminView && admins.Count() > 0)
      {
        // Admins get every archived row with SERVERTYP 4, with no sender, decision or pick-up
        // filter.
        odbcCom = new OdbcCommand("SELECT * FROM SYS_WF_ARC where SERVERTYP=4 " + sqlWFInstIds, oCon);
      }
        else
      {
        string sqlWhere = "";
        List<string> qlFilter = new List<string>();
        List<string> qlFilterParams = new List<string>();
        // Each enabled view flag adds one OR alternative: sent by the user, a decision of the user
        // exists, or picked up by the user. Parameters are collected in the order of their
        // placeholders.
        if (CExceptionExtension.IsFlagIncluded(_sysContext.Data.WorkflowMonitorArchivedViewType, WorlflowMonitorViewTypes.Sended))
        {
          qlFilter.Add("ABSENDER =?");
          qlFilterParams.Add(sAbsender);
        }
        if (CExceptionExtension.IsFlagIncluded(_sysContext.Data.WorkflowMonitorArchivedViewType, WorlflowMonitorViewTypes.Action))
        {
          qlFilter.Add("WF_DECISION.WF_INSTANCEID is not null");
        }
        if (CExceptionExtension.IsFlagIncluded(_sysContext.Data.WorkflowMonitorArchivedViewType, WorlflowMonitorViewTypes.PickUp))
        {
          qlFilter.Add("ABHOLER =?");
          qlFilterParams.Add(sAbsender);
        }

        if(qlFilter.Count > 0)
          sqlWhere = "(" + string.Join(" OR ", qlFilter) + ")";

        // The left join keeps rows without decisions; WF_DECISION.WF_INSTANCEID is non-null only
        // where sAbsender decided on that instance, which the Action filter relies on. With no
        // flag set, sqlWhere is empty, but the method returns before running the query.
        odbcCom = new OdbcCommand(string.Format(@"SELECT * FROM SYS_WF_ARC 
                                              left join 
                                              (
	                                              select * from SYS_WF_DECISIONS  where SYS_WF_DECISIONS.KUERZEL=?
                                              ) as WF_DECISION on WF_DECISION.WF_INSTANCEID=SYS_WF_ARC.WF_INSTANCEID " +
                                             " where {0} {1}", sqlWhere, sqlWFInstIds), oCon);
        // Positional binding: the KUERZEL placeholder in the subquery comes first, then the filter
        // parameters, then the instance IDs.
        odbcCom.Parameters.AddWithValue("", sAbsender);
        foreach (string sFilterParam in qlFilterParams)
          odbcCom.Parameters.AddWithValue("", sFilterParam);
      }

      // In both branches the ID placeholders are the last in the SQL, so adding the IDs here keeps
      // the binding order.
      if (sWFInstanceIds != null)
      {
        foreach (string sWFInstanceId in sWFInstanceIds)
          odbcCom.Parameters.AddWithValue("", sWFInstanceId);
      }

      // With none of the three view flags set, nothing is returned, admins included.
      if(!CExceptionExtension.IsFlagIncluded(_sysContext.Data.WorkflowMonitorArchivedViewType, WorlflowMonitorViewTypes.Sended) &&
         !CExceptionExtension.IsFlagIncluded(_sysContext.Data.WorkflowMonitorArchivedViewType, WorlflowMonitorViewTypes.Action) &&
         !CExceptionExtension.IsFlagIncluded(_sysContext.Data.WorkflowMonitorArchivedViewType, WorlflowMonitorViewTypes.PickUp))
        {
        return lstWFs.ToArray();
      }

      OdbcDataReader reader = null;
      string WFPoolID = string.Empty;
      string admRecName = string.Empty;
      CWFArchivInstanceInfo wfInfo = new CWFArchivInstanceInfo();
      try
      {
        reader = odbcCom.ExecuteReader();
        while (reader.Read())
        {
          wfInfo = new CWFArchivInstanceInfo();
          wfInfo.AblageStatus = reader["WFCOMPLETEDSTATUS"].ToString();
          wfInfo.AN = reader["AN"].ToString();
          wfInfo.Absender = reader["ABSENDER"].ToString();
          // These casts expect integer, date and enum-compatible columns; a failed cast ends
          // reading through the catch below, keeping the rows read so far.
          wfInfo.BetriebNr = (int)reader["BETRIEBNR"];
          wfInfo.EmpfaengerArt = (int)reader["EmpfaengerArt"];
          wfInfo.ExecutionState = (JobStatus)reader["EXECUTIONSTATE"];
          wfInfo.DOC_ID = reader["DOC_ID"].ToString();
          wfInfo.DOC_ARCHIVID = reader["DOC_ARCHIVID"].ToString();
          wfInfo.WF_BEGIN_ARCHIVID = reader["WF_BEGIN_ARCHIVID"].ToString();
          wfInfo.WF_END_ARCHIVID = reader["WF_END_ARCHIVID"].ToString();
          wfInfo.Kanzlei = (int)reader["KANZLEI"];
          wfInfo.MandNr = (int)reader["MANDNR"];
          wfInfo.Modul = (int)reader["WFMODUL"];
          wfInfo.ServerTyp = (UAManagement.Server.WCFServerType)reader["SERVERTYP"];
          wfInfo.WF_ID = reader["WF_INSTANCEID"].ToString();
          wfInfo.WFPOOL_ID = reader["WF_ID"].ToString();
          int iSourceModul = 0;
          // SOURCEMODUL is parsed from text, so a null column gives 0 instead of a cast exception.
          int.TryParse(reader["SOURCEMODUL"].ToString(), out iSourceModul);
          wfInfo.SOURCEMODUL = iSourceModul;
          wfInfo.Erstellt = (DateTime)reader["Erstellt"];
          wfInfo.Abholer = reader["ABHOLER"].ToString();
          DateTime dtAbgeholt = new DateTime(1900, 1, 1);
          // A null ABGEHOLT_AM becomes an empty string, which fails parsing; TryParse then sets
          // DateTime.MinValue rather than keeping the 1900 default.
          DateTime.TryParse(reader["ABGEHOLT_AM"].ToString(), out dtAbgeholt);
          wfInfo.ABGEHOLT_AM = dtAbgeholt;

          lstWFs.Add(wfInfo);
        }
        // The reader is closed before odbcCom is reused on oCon for the per-row pool queries
        // below.
        if (reader != null && !reader.IsClosed) { reader.Close(); }
        foreach (var wf in lstWFs)
        {
          // For recipient type 0, AN holds a user ID resolved to a display string; for any other
          // type, AN is shown as is.
          if (wf.EmpfaengerArt == 0)
          {
            if (!string.IsNullOrEmpty(wf.AN))
            {
              var fensarexUserInfo = UAManagement.FENSAREX.User.GetById(wf.AN, oCon);
              if (fensarexUserInfo.Error == null)
                wf.Fullname = fensarexUserInfo.CombinedUserString;
              else
                wf.Fullname = "";
            }
            else
              wf.Fullname = "";
          }
          else
          {
            wf.Fullname = wf.AN;
          }

          if (!string.IsNullOrEmpty(wf.WFPOOL_ID))
          {
            // odbcCom is reused, with its parameters cleared and its text replaced for each pool
            // lookup; a pool with no row leaves the name empty and the flag at its default.
            odbcCom.Parameters.Clear();
            odbcCom.CommandText = "select NAME,HAS_EXTERNUSER from WFPOOL where SYS_ID = ?";
            odbcCom.Parameters.AddWithValue("", wf.WFPOOL_ID);
            reader = odbcCom.ExecuteReader();
            if (reader.Read())
            {
              wf.Workflowname = reader["NAME"].ToString();
              wf.ContainsExternUser = (int)reader["HAS_EXTERNUSER"];
            }
            if (reader != null && !reader.IsClosed) { reader.Close(); }
          }
        }
      }
    #region ODBC
      catch
      {
      }
    #endregion ODBC
      // Errors while reading or enriching are swallowed above, so the list built so far is
      // returned.
      if (reader != null)
        reader.Close();

      // The connection is closed only if it is still open.
      if (oCon.State == System.Data.ConnectionState.Open) oCon.Close();
      return lstWFs.ToArray();
    }
}
}
