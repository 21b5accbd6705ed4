/*
 * Provides two static helpers that work on a document ID. The first writes index values into a
 * loaded extended index collection and saves split data. It reports failure through a BoolResult
 * instead of throwing. The second reads a document's workflow history rows over ODBC in time
 * order, then fills each entry's full name by looking up its user abbreviation on the same
 * connection. Both take connection settings from the passed CBaseSystemContext, and neither lets
 * an exception escape: the update returns false with the exception text, and the history read
 * returns an empty array.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagement.Helpers;
using UAWebCommon.Models;

namespace UAWebCommon
{
    public class CIndexDataHelper
    {
        public static BoolResult UpdateIndex(string DocId, CapIndexInfoObjects idx, CBaseSystemContext baseSystemContext)
        {
            // Starts as success; only the catch block below turns it into a failure.
            BoolResult result = new BoolResult(true);
            Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection extendedIdxCollection = null;

            try
            {
                // Each optional section is requested only when idx carries data for it (BuWkInfos,
                // ZUGPFeRDIndexInfo, WareneingangsInfos, ExtDocIndexInfos, SplitInfos non-null);
                // the remaining flags are fixed.
                extendedIdxCollection = new Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection(baseSystemContext,
                    DocId,
                    false,
                    idx.BuWkInfos != null,
                    idx.ZUGPFeRDIndexInfo != null,
                    idx.WareneingangsInfos != null,
                    idx.ExtDocIndexInfos != null,
                    true,
                    true,
                    idx.SplitInfos != null,
                    false);

                extendedIdxCollection.Load();

                if (idx.DocIndexInfos != null)
                {
                    foreach (var item in idx.DocIndexInfos)
                    {
                        extendedIdxCollection.DocIndex.SetIndexField(item.DicKey, item.DicValue);
                    }
                    // Called once after all fields are set rather than per field, so the main
                    // index is derived from the complete set of new values.
                    extendedIdxCollection.UpdateSysBuMainIndexFromSysIndex(true, true);
                }

                if(idx.SplitInfos != null)
                {
                    // Split data is handed over and saved in one step, and only when idx contains
                    // it.
                    extendedIdxCollection.FibuSplitIndex.SetInfoData(idx.SplitInfos);
                    extendedIdxCollection.FibuSplitIndex.Save();
                }
            }
            catch (Exception e)
            {
                // The full exception text, including the stack trace, becomes the error message
                // returned to the caller.
                result.Error = new CManageError(e.ToString());
                result.Result = false;
            }
            return result;
        }

        public static Dralalio.CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string sDocID, CBaseSystemContext baseSystemContext)
        {
            List<Dralalio.CWFHistoryEntry> history = new List<Dralalio.CWFHistoryEntry>();
            // A null or empty document ID skips the query and yields an empty array.
            if (!String.IsNullOrEmpty(sDocID))
            {

                // ODBC binds the ? placeholder by position, so the parameter name given below
                // plays no part in matching.
                String sSQLHistory = @"SELECT GUID
      ,WF_ID
      ,KUERZEL
      ,DOC_ID
      ,TIME_STEMP
      ,ANMERKUNG
,ENTRYTYPE
,USERINFO
  FROM SYS_DMS_HISTORY
WHERE DOC_ID = ?
ORDER BY TIME_STEMP
";
                try
                {
                    using (OdbcConnection odbcConnection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                    {
                        odbcConnection.Open();

                        using (OdbcCommand metadatacommand = new OdbcCommand(sSQLHistory, odbcConnection))
                        {
                            metadatacommand.Parameters.AddWithValue("@DOC_ID", sDocID);
                            using (OdbcDataReader metadatareader = metadatacommand.ExecuteReader())
                            {
                                while (metadatareader.Read())
                                {
                                    Dralalio.CWFHistoryEntry sys_DMS_History_entry = new Dralalio.CWFHistoryEntry();
                                    sys_DMS_History_entry.TEXT = metadatareader["ANMERKUNG"].ToString();
                                    int iEntryType = 0;
                                    // A non-numeric or empty ENTRYTYPE falls back to
                                    // User (a user remark) instead of failing the whole list.
                                    if (int.TryParse(metadatareader["ENTRYTYPE"].ToString(), out iEntryType))
                                    {
                                        sys_DMS_History_entry.EntryType = (Dralalio.ApproveService.WFHistoryEntryType)iEntryType;
                                    }
                                    else
                                    {
                                        sys_DMS_History_entry.EntryType = Dralalio.ApproveService.WFHistoryEntryType.User;
                                    }

                                    sys_DMS_History_entry.GUID = metadatareader["GUID"].ToString();
                                    sys_DMS_History_entry.KUERZEL = metadatareader["KUERZEL"].ToString();
                                    sys_DMS_History_entry.DOC_ID = metadatareader["DOC_ID"].ToString();
                                    sys_DMS_History_entry.UserInfo = metadatareader["USERINFO"].ToString();
                                    // TIME_STEMP is read as text and parsed; an empty or
                                    // unparsable value becomes 1 January 1900 so the entry is
                                    // still listed.
                                    string sTimestamp = metadatareader["TIME_STEMP"].ToString();
                                    DateTime stamp;
                                    if (!String.IsNullOrEmpty(sTimestamp) && DateTime.TryParse(sTimestamp, out stamp))
                                    {
                                        sys_DMS_History_entry.TIME_STAMP = stamp;
                                    }
                                    else
                                    {
                                        sys_DMS_History_entry.TIME_STAMP = new DateTime(1900, 1, 1);
                                    }
                                    history.Add(sys_DMS_History_entry);
                                }
                            }
                        }

                        // Runs after the reader has been disposed, so the user lookups do not
                        // share the connection with an open reader.
                        for (int i = 0; i < history.Count; i++)
                        {
                            // A lookup that throws or returns an error leaves that entry's
                            // Fullname unset without affecting the other entries.
                            try
                            {
                                var user = UAManagement.FENSAREX.User.GetById(history[i].KUERZEL, odbcConnection);

                                if (user.Error == null)
                                {
                                    // Reading, changing and writing back the entry keeps the
                                    // change whether CWFHistoryEntry is a class or a struct.
                                    var newHistEntry = history[i];
                                    newHistEntry.Fullname = user.CombinedUserString;
                                    history[i] = newHistEntry;
                                }
                            }
                            catch (Exception) { }
                        }
                    }

                }
                catch (Exception)
                {
                    // Any failure while opening the connection or reading rows discards entries
                    // already collected and returns an empty array.
                    return new Dralalio.CWFHistoryEntry[] { };
                }
            }
            return history.ToArray();
        }
    }
}
