/*
 * Provides create, read, update, delete, archive and XML round-trip operations for reminder rows
 * in the SYS_WIEDERVORLAGE table over a caller-supplied ODBC connection, which each method opens
 * when it is not already open and never closes. All read paths go through GetByQuery, which maps
 * result columns onto SysWiedervorlageInfo by name. Create, Delete, Update and SaveInArcTable
 * first call GetByID to learn whether the UID exists and branch on its three outcomes: null, an
 * object with Error, or a found record. Failures are mostly reported through an Error property or
 * a returned CManageError rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Dralalio.Context;

using UAManagement.Helpers;

namespace UAManagement.Wiedervorlage
{
    /// <summary>
    /// Holds only static members; every operation receives its OdbcConnection as a parameter and
    /// keeps no state between calls.
    /// </summary>
    public class SysWiedervorlage
    {
        /// <summary>
        /// Processing state of a reminder, stored as its integer value in the STATE column.
        /// </summary>
        public enum Status : int
        {
            /// <summary>
            /// Zero is also the default value of the enum, so a SysWiedervorlageInfo that was never
            /// filled from the database reports Wait.
            /// </summary>
            Wait = 0,
            InProgress = 1,
            Error = 2,
            /// <summary>
            /// Every value above Wait (InProgress, Error, Sended) makes Delete refuse the row
            /// unless its ignore flag is set.
            /// </summary>
            Sended = 3
        }               

        #region WVCreate
        /// <summary>
        /// Builds a new record with STATE Wait and inserts it, but only after GetByID shows the UID
        /// is absent. It returns an object carrying Error when validation fails, when the UID
        /// already exists, or when the lookup fails. It returns null when the insert itself throws,
        /// and otherwise returns the filled record.
        /// </summary>
        public static SysWiedervorlageInfo Create(string sUID, string sHeftID, DateTime dtWVDatum, 
                                                  string sEmpfaenger, int nEmpfaengerArt, 
                                                  string sBetreff, string sAbsender, 
                                                  int nMandantNr, int nKanzlei, int nBetriebNr, int nFibu, int nModul, 
                                                  OdbcConnection con)
        {
            SysWiedervorlageInfo wvi = new SysWiedervorlageInfo();

            string sMsgFailed = "Das Objekt SysWiedervorlageInfo konnte nicht erzeugt werden.";

            if (con == null)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return wvi;
            }

            if (string.IsNullOrEmpty(sUID))
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter sUID ist ungültig.", sMsgFailed));

                return wvi;
            }

            // Betreff may be null or empty, but at most 255 characters; a 256-character subject is
            // rejected before any database access.
            if (!string.IsNullOrEmpty(sBetreff) && sBetreff.Length > 255)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter sBetreff ist ungültig.", sMsgFailed));

                return wvi;
            }

            wvi.UID = sUID;
            wvi.HEFT_ID = sHeftID;
            wvi.WV_DATUM = dtWVDatum;
            wvi.AN_WEN = sEmpfaenger;
            wvi.EMPFAENGERART = nEmpfaengerArt;
            wvi.BETREFF = sBetreff;
            wvi.VON_WEM = sAbsender;
            wvi.MANDANTNR = nMandantNr;
            wvi.KANZLEI = nKanzlei;
            wvi.BETRIEBNR = nBetriebNr;
            wvi.FIBU = nFibu;
            wvi.MODUL = nModul;
            wvi.STATE = Status.Wait;

            // GetByID returns null when no row has this UID, an object with Error when the lookup
            // failed, and the stored record otherwise; the three branches below follow these
            // cases.
            SysWiedervorlageInfo wviFind = GetByID(sUID, con);

            // A found record replaces the prepared object with one that holds only the UID and a
            // duplicate message, so the insert below is skipped.
            if (wviFind != null && wviFind.Error == null)
            {
                wvi = new SysWiedervorlageInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("Das Wiedervorlage [{0}] existiert schon.", sUID))
                };
            }

            // A failed lookup is reported with the generic message followed by the lookup's own
            // error text.
            if (wviFind != null && wviFind.Error != null)
            {
                wvi = new SysWiedervorlageInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, wviFind.Error.ErrorMsg))
                };
            }

            // The insert runs only for a missing UID; wvi.Error is still null here because every
            // validation failure has already returned.
            if(wviFind == null && wvi.Error == null)
            {
                OdbcCommand cmd = null;

                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    // ODBC placeholders are positional, so the AddWithValue calls below must keep
                    // exactly the column order of this list.
                    string cmdText = @"insert into SYS_WIEDERVORLAGE 
(UID, HEFT_ID, WV_DATUM, AN_WEN, EMPFAENGERART, BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE) 
values (?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    cmd = new OdbcCommand(cmdText,con);
                    cmd.Parameters.AddWithValue("", wvi.UID);
                    cmd.Parameters.AddWithValue("", wvi.HEFT_ID);
                    cmd.Parameters.AddWithValue("", wvi.WV_DATUM);
                    cmd.Parameters.AddWithValue("", wvi.AN_WEN);
                    cmd.Parameters.AddWithValue("", wvi.EMPFAENGERART);
                    cmd.Parameters.AddWithValue("", wvi.BETREFF);
                    cmd.Parameters.AddWithValue("", wvi.VON_WEM);
                    cmd.Parameters.AddWithValue("", wvi.MANDANTNR);
                    cmd.Parameters.AddWithValue("", wvi.KANZLEI);
                    cmd.Parameters.AddWithValue("", wvi.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", wvi.FIBU);
                    cmd.Parameters.AddWithValue("", wvi.MODUL);
                    cmd.Parameters.AddWithValue("", wvi.STATE);

                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // A failed insert gives null, the same value GetByID uses for a missing row,
                    // so callers cannot read the exception text.
                    return null;
                }
            }

            return wvi;
        }
        #endregion  // WVCreate

        #region WVGet
        /// <summary>
        /// Returns null when the count query yields zero rows, an object with Error on failure, and
        /// the record otherwise. Several methods in this class rely on that null-versus-Error
        /// distinction.
        /// </summary>
        public static SysWiedervorlageInfo GetByID(string sUID, OdbcConnection con)
        {
            SysWiedervorlageInfo wvi = new SysWiedervorlageInfo();

            string sMsgFailed = "Das Objekt SysWiedervorlageInfo konnte nicht erstellt werden.";

            if (con == null)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return wvi;
            }

            try
            {
                // The count is read first so that a missing UID can be reported as null without
                // running the full select.
                string sqlCmd = @"select count(*) from SYS_WIEDERVORLAGE where UID =? ";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sqlCmd, con);
                cmd.Parameters.AddWithValue("", sUID);

                object oc = cmd.ExecuteScalar();
                int nResult = -1;

                // A null scalar keeps nResult at -1 and leads to the failure message. A non-null
                // value that fails to parse makes TryParse set nResult to 0, so it returns null
                // just like a real count of zero. A count of 3, for example, skips this block.
                if (oc == null || !int.TryParse(oc.ToString(), out nResult) || nResult == 0)
                {
                    wvi.Error = new CManageError();

                    if (nResult == 0)
                    {
                        // no item in db; is ok
                        return null;
                    }
                    else
                    {
                        wvi.Error.ErrorMsg = sMsgFailed;
                    }
                }

                if (wvi.Error == null)
                {
                    sqlCmd = @"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE
from SYS_WIEDERVORLAGE where  UID =?";

                    // A null UID is bound as an empty string.
                    SysWiedervorlageInfos wvis = GetByQuery(con, sqlCmd, sUID ?? "");

                    if (wvis.Error == null)
                    {
                        // Only the first row is returned, so if several rows share the UID the
                        // others are ignored.
                        return wvis.Result[0];
                    }
                    else
                    {
                        // The query error is rethrown so that the catch below prefixes it with
                        // this method's failure message.
                        throw new Exception(wvis.Error.ErrorMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                wvi.Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, ex.Message));
            }

            return wvi;
        }

        /// <summary>
        /// Runs a select with positional parameters and copies each row into a
        /// SysWiedervorlageInfo, reading only the columns the query actually returned. Result stays
        /// null when there are no rows; Error is set when anything throws.
        /// </summary>
        private static SysWiedervorlageInfos GetByQuery(OdbcConnection con, string sSqlcmd, params object[] paras)
        {
            SysWiedervorlageInfos wvis = new SysWiedervorlageInfos();

            if (con == null)
            {
                wvis.Error = new CManageError("Der Parameter con ist null.");
            }

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);

                // Each value binds to the next ? in the SQL text, so the argument order must match
                // the placeholders. A call with no extra arguments adds no parameters.
                if (paras != null)
                {
                    foreach (object para in paras)
                    {
                        cmd.Parameters.AddWithValue("", para);
                    }
                }

                List<SysWiedervorlageInfo> tempWvis = new List<SysWiedervorlageInfo>();

                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    // mapping db-colums to indices
                    Dictionary<string, int> mapIndices = new Dictionary<string, int>();

                    // Records which column names the query returned, so that a select with fewer
                    // columns leaves the missing properties at their defaults instead of failing.
                    for (int i = 0;i<reader.VisibleFieldCount;i++)
                    {
                        mapIndices.Add(reader.GetName(i), i);
                    }

                    // auxiliary vars for tryparse
                    DateTime dtTemp;
                    // nTemp is reused for every integer column; each TryParse overwrites it before
                    // it is read.
                    int nTemp = 0;

                    while (reader.Read())
                    {
                        SysWiedervorlageInfo wvItem = new SysWiedervorlageInfo();

                        // UID and HEFT_ID stay null when the column holds DBNull.
                        if (mapIndices.ContainsKey("UID") && !reader.IsDBNull(reader.GetOrdinal("UID")))
                        {
                            wvItem.UID = reader["UID"].ToString();
                        }

                        if (mapIndices.ContainsKey("HEFT_ID") && !reader.IsDBNull(reader.GetOrdinal("HEFT_ID")))
                        {
                            wvItem.HEFT_ID = reader["HEFT_ID"].ToString();
                        }

                        // The date goes through ToString and DateTime.TryParse, so it depends on
                        // the current culture. A value that fails to parse leaves WV_DATUM at
                        // DateTime.MinValue.
                        if (mapIndices.ContainsKey("WV_DATUM") && !reader.IsDBNull(reader.GetOrdinal("WV_DATUM"))
                            && DateTime.TryParse(reader["WV_DATUM"].ToString(), out dtTemp))
                        {
                            wvItem.WV_DATUM = dtTemp;
                        }

                        // No DBNull test is made for this column, so a database null becomes an
                        // empty string through DBNull.ToString rather than null. The same holds
                        // for BETREFF and VON_WEM.
                        if (mapIndices.ContainsKey("AN_WEN") && mapIndices.ContainsKey("AN_WEN"))
                        {
                            wvItem.AN_WEN = reader["AN_WEN"].ToString();
                        }

                        if (mapIndices.ContainsKey("EMPFAENGERART") && !reader.IsDBNull(reader.GetOrdinal("EMPFAENGERART")))
                        {
                            // Integer columns are parsed from their text form; an unparsable value
                            // becomes 0. For MANDANTNR, KANZLEI, BETRIEBNR, FIBU and MODUL, a
                            // database null gives an empty string, which fails to parse and also
                            // yields 0.
                            wvItem.EMPFAENGERART = int.TryParse(reader["EMPFAENGERART"].ToString(),out nTemp)? nTemp:0;
                        }

                        if (mapIndices.ContainsKey("BETREFF") && mapIndices.ContainsKey("BETREFF"))
                        {
                            wvItem.BETREFF = reader["BETREFF"].ToString();
                        }

                        if (mapIndices.ContainsKey("VON_WEM") && mapIndices.ContainsKey("VON_WEM"))
                        {
                            wvItem.VON_WEM = reader["VON_WEM"].ToString();
                        }

                        if (mapIndices.ContainsKey("MANDANTNR") && mapIndices.ContainsKey("MANDANTNR"))
                        {
                            wvItem.MANDANTNR = int.TryParse(reader["MANDANTNR"].ToString(), out nTemp) ? nTemp : 0;
                        }

                        if (mapIndices.ContainsKey("KANZLEI") && mapIndices.ContainsKey("KANZLEI"))
                        {
                            wvItem.KANZLEI = int.TryParse(reader["KANZLEI"].ToString(), out nTemp) ? nTemp : 0;
                        }

                        if (mapIndices.ContainsKey("BETRIEBNR") && mapIndices.ContainsKey("BETRIEBNR"))
                        {
                            wvItem.BETRIEBNR = int.TryParse(reader["BETRIEBNR"].ToString(), out nTemp) ? nTemp : 0;
                        }

                        if (mapIndices.ContainsKey("FIBU") && mapIndices.ContainsKey("FIBU"))
                        {
                            wvItem.FIBU = int.TryParse(reader["FIBU"].ToString(), out nTemp) ? nTemp : 0;
                        }

                        if (mapIndices.ContainsKey("MODUL") && mapIndices.ContainsKey("MODUL"))
                        {
                            wvItem.MODUL = int.TryParse(reader["MODUL"].ToString(), out nTemp) ? nTemp : 0;
                        }

                        Status dummy = Status.Error;

                        if (mapIndices.ContainsKey("STATE") && mapIndices.ContainsKey("STATE"))
                        {
                            // Enum.TryParse accepts the numeric text, so "3" gives Sended. A
                            // numeric value outside the defined members, such as "7", still parses
                            // as (Status)7. Unparsable text, including a database null, gives
                            // Wait.
                            wvItem.STATE = Enum.TryParse<Status>(reader["STATE"].ToString(), out dummy) ? dummy : Status.Wait;
                        }

                        tempWvis.Add(wvItem);
                    }
                }

                // With no rows, Result is left null rather than set to an empty array; callers
                // test for both.
                if (tempWvis.Count > 0)
                {
                    wvis.Result = tempWvis.ToArray();
                }
            }
            catch (Exception ex)
            {
                wvis.Error = new CManageError(string.Format("Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.{0}{1}", Environment.NewLine, ex.Message));

                return wvis;
            }

            return wvis;
        }

        /// <summary>
        /// Returns all reminders for one HEFT_ID ordered by WV_DATUM, with Result null when none
        /// match and Error set on failure.
        /// </summary>
        public static SysWiedervorlageInfos GetByHeftID(string sHeftID, OdbcConnection con)
        {
            SysWiedervorlageInfos wvis = new SysWiedervorlageInfos();

            string sMsgFailed = "Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.";

            if (con == null)
            {
                wvis.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return wvis;
            }

            try
            {
            string sqlCmd = @"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE
from SYS_WIEDERVORLAGE where  HEFT_ID =?
order by WV_DATUM";


                // A null HEFT_ID is bound as an empty string.
                SysWiedervorlageInfos wvisResult = GetByQuery(con, sqlCmd, sHeftID ?? "");

                if (wvisResult.Error == null)
                {
                    return wvisResult;
                }
                else
                {
                    throw new Exception(wvisResult.Error.ErrorMsg);
                }
            }
            catch (Exception ex)
            {
                wvis.Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, ex.Message));
            }

            return wvis;
        }
        #endregion  // WVGet 

        #region WVDelete
        /// <summary>
        /// Deletes one reminder by UID and returns null on success or when the UID does not exist.
        /// It returns a CManageError when the row is locked by a non-Wait state, when the lookup
        /// fails, or when the delete throws.
        /// </summary>
        public static CManageError Delete(string sUID, OdbcConnection con, bool bInoreLocked = false)
        {
            CManageError cmerror = null;

            string sMsgFailed = "Das Objekt SysWiedervorlageInfo konnte nicht gelöscht werden.";

            if (con == null)
            {
                cmerror = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return cmerror;
            }

            SysWiedervorlageInfo wviDel = GetByID(sUID, con);

            // A UID that is not in the table counts as success, so deleting twice gives no error.
            if(wviDel == null)
            {
                return null;
            }

            // Any state other than Wait protects the row unless bInoreLocked is true. A failed
            // lookup carries the default STATE Wait, so it passes this test and is handled by the
            // next branch.
            if (!bInoreLocked && wviDel.STATE > 0)
            {
                cmerror = new CManageError()
                {
                    ErrorMsg = string.Format("Das Wiedervorlage für HeftId [{0}] darf nicht gelöscht werden.", sUID)
                };

                return cmerror;
            }

            // The lookup's error text is appended to the generic message, and no delete is
            // attempted.
            if (wviDel != null && wviDel.Error != null)
            {
                cmerror = new CManageError()
                {
                    ErrorMsg = string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, wviDel.Error.ErrorMsg)
                };
            }

            if (wviDel != null && wviDel.Error == null)
            {
                string sqlSelectCmd = @"delete from SYS_WIEDERVORLAGE where UID = ?";

                try
                {
                    using (OdbcCommand cmdSelect = new OdbcCommand(sqlSelectCmd, con))
                    {
                        if (con.State != ConnectionState.Open)
                        {
                            con.Open();
                        }

                        cmdSelect.Parameters.AddWithValue("", sUID);

                        cmdSelect.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // This message puts a newline first, then the exception text, then the generic
                    // message, which is the reverse of the order used by the other error messages
                    // in this class.
                    cmerror = new CManageError(string.Format("{0}{1}{2}", Environment.NewLine, ex.Message, sMsgFailed));
                }
            }

            return cmerror;
        }

        /// <summary>
        /// Deletes every reminder with the given HEFT_ID without any state check. It returns null
        /// when there is nothing to delete or the delete succeeds, and a CManageError otherwise.
        /// </summary>
        internal static CManageError DeleteByHeftId(string sHeftID, OdbcConnection con)
        {
            CManageError cmerror = null;

            string sMsgFailed = "Das(Die) Objekt(e) SysWiedervorlageInfo konnte(n) nicht gelöscht werden.";

            if (con == null)
            {
                cmerror = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return cmerror;
            }

            SysWiedervorlageInfos wviDel = GetByHeftID(sHeftID, con);

            // GetByQuery leaves Result null when no rows match, so that is the usual empty case
            // here; the zero-length test also covers an empty array.
            if (wviDel.Error == null && (wviDel.Result == null || wviDel.Result.Length == 0))
            {
                return null;
            }

            if (wviDel.Error != null)
            {
                cmerror = new CManageError()
                {
                    ErrorMsg = string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, wviDel.Error.ErrorMsg)
                };;
            }

            if (wviDel.Error == null)
            {
                // One statement removes all matching rows; nothing further in this method confirms
                // how many rows that was.
                string sqlSelectCmd = @"delete from SYS_WIEDERVORLAGE where HEFT_ID = ?";

                try
                {
                    using (OdbcCommand cmdSelect = new OdbcCommand(sqlSelectCmd, con))
                    {
                        if (con.State != ConnectionState.Open)
                        {
                            con.Open();
                        }

                        cmdSelect.Parameters.AddWithValue("", sHeftID);

                        cmdSelect.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    cmerror = new CManageError(string.Format("{0}{1}{2}", Environment.NewLine, ex.Message, sMsgFailed));
                }
            }

            return cmerror;
        }
        #endregion // WVDelete

        #region WVUpdate
        /// <summary>
        /// Writes only the columns that differ between the stored row and newWVI, using UID as the
        /// key. A missing UID or a failed lookup gives Result false with Error. When no column
        /// changed, it returns true without any database write.
        /// </summary>
        public static BoolResult Update(SysWiedervorlageInfo newWVI, OdbcConnection con)
        {
            BoolResult br = null;

            string sMsgFailed = "Das Objekt SysWiedervorlageInfo konnte nicht aktualisiert werden.";

            if (con == null)
            {
                br = new BoolResult();

                br.Result = false;
                br.Error = new CManageError(string.Format("{0} Der Parameter con ist null.",sMsgFailed));

                return br;
            }
      
            // GET EXISTING RECORD
            SysWiedervorlageInfo dbWvi = SysWiedervorlage.GetByID(newWVI.UID, con);

            // Collects one entry per changed column; UID is never part of it because it identifies
            // the row.
            List<CDbFunctions.SQL_PARA> paras = new List<CDbFunctions.SQL_PARA>();

            if(dbWvi == null || dbWvi.Error != null)
            {
                br = new BoolResult();

                br.Result = false;
                br.Error = new CManageError(sMsgFailed);

                return br;
            }

           // Strings are compared by ordinal ==, so a null and an empty string count as different
           // and trigger an update.
           if (dbWvi.HEFT_ID != newWVI.HEFT_ID)
            {
                paras.Add(new CDbFunctions.SQL_PARA("HEFT_ID", newWVI.HEFT_ID, false));
            }

            // DateTime equality compares ticks, so a difference of a single millisecond counts as
            // a change.
            if(dbWvi.WV_DATUM != newWVI.WV_DATUM)
            {
                paras.Add(new CDbFunctions.SQL_PARA("WV_DATUM", newWVI.WV_DATUM, false));
            }

            if(dbWvi.AN_WEN != newWVI.AN_WEN)
            {
                paras.Add(new CDbFunctions.SQL_PARA("AN_WEN", newWVI.AN_WEN, false));
            }

            if(dbWvi.EMPFAENGERART != newWVI.EMPFAENGERART)
            {
                paras.Add(new CDbFunctions.SQL_PARA("EMPFAENGERART", newWVI.EMPFAENGERART, false));
            }

            if(dbWvi.BETREFF != newWVI.BETREFF)
            {
                paras.Add(new CDbFunctions.SQL_PARA("BETREFF", newWVI.BETREFF, false));
            }

            if(dbWvi.VON_WEM != newWVI.VON_WEM)
            {
                paras.Add(new CDbFunctions.SQL_PARA("VON_WEM", newWVI.VON_WEM, false));
            }

            if(dbWvi.MANDANTNR != newWVI.MANDANTNR)
            {
                paras.Add(new CDbFunctions.SQL_PARA("MANDANTNR", newWVI.MANDANTNR, false));
            }

            if(dbWvi.KANZLEI != newWVI.KANZLEI)
            {
                paras.Add(new CDbFunctions.SQL_PARA("KANZLEI", newWVI.KANZLEI, false));
            }

            if(dbWvi.BETRIEBNR != newWVI.BETRIEBNR)
            {
                paras.Add(new CDbFunctions.SQL_PARA("BETRIEBNR", newWVI.BETRIEBNR, false));
            }

            if(dbWvi.FIBU != newWVI.FIBU)
            {
                paras.Add(new CDbFunctions.SQL_PARA("FIBU", newWVI.FIBU, false));
            }

            if(dbWvi.MODUL != newWVI.MODUL)
            {
                paras.Add(new CDbFunctions.SQL_PARA("MODUL", newWVI.MODUL, false));
            }

            // The enum is converted to its integer so that STATE is written as a number, the form
            // that GetByQuery parses back.
            if(dbWvi.STATE != newWVI.STATE)
            {
                paras.Add(new CDbFunctions.SQL_PARA("STATE", (int)newWVI.STATE, false));
            }

            CDbFunctions.SQL_PARA[] paraLocked = paras.ToArray(); 

            // When nothing changed the result is true and no statement is sent.
            if (paraLocked.Length == 0)
            {
                br = new BoolResult();

                br.Result = true;

                return br;
            }

            // The single key entry selects the row by UID; the changed columns form the values to
            // write.
            CDbFunctions.SQL_PARA[] paraKeys = new CDbFunctions.SQL_PARA[] { new CDbFunctions.SQL_PARA("UID", newWVI.UID, false) };

            br = new BoolResult();

            // The boolean from CDbFunctions.InsertOrUpdateTable becomes Result directly, and Error
            // stays null on this path.
            br.Result = CDbFunctions.InsertOrUpdateTable("SYS_WIEDERVORLAGE", paraKeys, paraLocked, con);

            return br;
        }
        #endregion // WVUpdate

        /// <summary>
        /// Returns true only when all thirteen persisted fields match, using the same exact
        /// comparisons as Update. Both arguments must be non-null, because their members are read
        /// directly.
        /// </summary>
        public static bool Compare(SysWiedervorlageInfo arg1, SysWiedervorlageInfo arg2)
        {
            bool bSame = false;

            bSame = arg1.UID == arg2.UID && 
                    arg1.HEFT_ID == arg2.HEFT_ID && 
                    arg1.WV_DATUM == arg2.WV_DATUM && 
                    arg1.AN_WEN == arg2.AN_WEN && 
                    arg1.EMPFAENGERART == arg2.EMPFAENGERART && 
                    arg1.BETREFF == arg2.BETREFF && 
                    arg1.VON_WEM == arg2.VON_WEM && 
                    arg1.MANDANTNR == arg2.MANDANTNR && 
                    arg1.KANZLEI == arg2.KANZLEI && 
                    arg1.BETRIEBNR == arg2.BETRIEBNR && 
                    arg1.FIBU == arg2.FIBU && 
                    arg1.MODUL == arg2.MODUL && 
                    arg1.STATE == arg2.STATE;

            return bSame;
        }

        /// <summary>
        /// Serialises a reminder list to XML. It returns an empty string for a null list, an
        /// errored list, or one with no rows. A list without Error but with a null Result also
        /// gives an empty string.
        /// </summary>
        public static StringResult GetXML(SysWiedervorlageInfos infos)
        {
            // Result starts as an empty string, so every skipped case returns "" with no Error.
            StringResult sr = new StringResult() { Result = "" };

            if (infos != null && infos.Error == null && infos.Result != null && infos.Result.Length > 0)
            {
                try
                {
                    // StringWriter reports UTF-16, so the XML declaration the serializer writes
                    // names that encoding.
                    XmlSerializer serializer = new XmlSerializer(typeof(SysWiedervorlageInfos));
                    StringWriter w = new StringWriter();

                    serializer.Serialize(w, infos);
                    sr.Result = w.ToString();
                }
                catch (Exception ex)
                {
                    sr = new StringResult()
                    {
                        Error = new CManageError(string.Format("Fehler beim Deserializieren.{0}{1}", Environment.NewLine, ex.Message.ToString()))
                    };

                    throw;
                }
            }

            return sr;
        }

        /// <summary>
        /// Turns XML produced by GetXML back into a SysWiedervorlageInfos. Null or empty input
        /// gives an empty object with neither Result nor Error, and malformed XML gives an object
        /// whose Error holds the parser message.
        /// </summary>
        public static SysWiedervorlageInfos GetFromXml(string sXMLsource)
        {
            SysWiedervorlageInfos infos = new SysWiedervorlageInfos();

            try
            {
                if (string.IsNullOrEmpty(sXMLsource))
                {
                    return infos;
                }

                StringReader StrRead = new StringReader(sXMLsource);

                using (StrRead)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SysWiedervorlageInfos));
                    infos = (SysWiedervorlageInfos)serializer.Deserialize(StrRead);
                }
            }
            catch (Exception ex)
            {
                // When Deserialize throws, infos is still the fresh empty object, so only Error is
                // set on it.
                infos.Error = new CManageError(ex.Message);
            }

            return infos;
        }
        
        /// <summary>
        /// Legt ein SysWiedervorlageInfos-Objekt an, welches mehrere Eintraege aus SYS_WIEDERVORLAGE enthaelt, die
        /// für den gegebenen Empfänger und Empfänger-Art zum spezifizierten Datum noch gesetzt sind.
        /// </summary>
        /// <param name="sEmpfaenger">Empfänger; zu dem Datum dateTime, sowie zum spezifizierten Empfänger-Art</param>
        /// <param name="nEmpfaengerArt">Empfänger-Art; zu dem Datum dateTime, sowie zum spezifizierten Empfaenger</param>
        /// <param name="dateTime">spezifiziertes Datum fuer den Empfänger</param>
        /// <param name="con">ODBC-Verbindung</param>
        /// <returns>SysWiedervorlageInfos:
        /// enthält Fehlerzustand (falls vorhanden) und Datensätze aus Tabelle SYS_WIEDERVORLAGE.</returns>
        public static SysWiedervorlageInfos GetByDateAndEmpfaenger(string sEmpfaenger, int nEmpfaengerArt, DateTime dateTime, OdbcConnection con)
        {
            SysWiedervorlageInfos infos = new SysWiedervorlageInfos();

            string sMsgFailed = "Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.";

            if (con == null)
            {
                infos.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return infos;
            }

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

      string sqlCmd = @"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE
from SYS_WIEDERVORLAGE where AN_WEN = ? and EMPFAENGERART= ? 
order by WV_DATUM";

                // AN_WEN and EMPFAENGERART are selected in SQL, and the date cutoff below is
                // applied in memory; a null recipient is bound as an empty string.
                SysWiedervorlageInfos wvis = GetByQuery(con, sqlCmd, (sEmpfaenger == null ? "" : sEmpfaenger), nEmpfaengerArt);

                if (wvis.Error == null)
                {
                    if (wvis.Result != null && wvis.Result.Length > 0)
                    {
                        // The filter keeps reminders whose date falls before the start of the day
                        // after dateTime. For example, with dateTime 10 March 14:00, the cutoff is
                        // 11 March 00:00, so the time of day in dateTime is ignored.
                        var lst = from item in wvis.Result.Cast<SysWiedervorlageInfo>()
                                  where item.WV_DATUM < dateTime.Date.AddDays(1)
                                  select item;

                        // The filtered object replaces the query result. If every row is after the
                        // cutoff, Result becomes an empty array rather than null.
                        wvis = new SysWiedervorlageInfos()
                        {
                            Result = lst.ToArray()
                        };
                    }

                    return wvis;
                }
                else
                {
                    throw new Exception(wvis.Error.ErrorMsg);
                }
            }
            catch (Exception ex)
            {
                infos.Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, ex.Message));
            }

            return infos;
        }

        /// <summary>
        /// Legt ein SysWiedervorlageInfos-Objekt an, welches mehrere Eintraege aus SYS_WIEDERVORLAGE enthaelt, die
        /// fuer aktuelles Database-Server-Datum (DBServerDate) noch gesetzt sind. Der Modus bWaitOnly=true entspricht
        /// dem Status "Wait" (Wartend)
        /// </summary>
        /// <param name="bWaitOnly">
        /// True:   Wiedervorlagen-Eintraege mit dem Status "Wait" werden aufgegriffen
        /// False:  Wiedervorlagen-Eintraege mit allen Status werden aufgegriffen
        /// </param>
        /// <param name="dbtype">DBType der Datenbank</param>
        /// <param name="con">OdbcConnection</param>
        /// <returns>SysWiedervorlageInfos:
        /// enthält Fehlerzustand (falls vorhanden) und Datensätze aus Tabelle SYS_WIEDERVORLAGE, welche 
        /// mit den verwendeten Prämissen übereinstimmen</returns>
        public static SysWiedervorlageInfos GetByDBSrvDateNow(DBType dbtype, OdbcConnection con, bool bWaitOnly = true)
        {
            SysWiedervorlageInfos infos = new SysWiedervorlageInfos();

            string sMsgFailed = "Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.";

            if (con == null)
            {
                infos.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return infos;
            }

            DateTime? dtDBTime = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                // The cutoff uses the database server's clock, not the local one. A null from
                // GetDBTime is turned into an error through the thrown exception and the catch.
                dtDBTime = CDbFunctions.GetDBTime(dbtype, con);

                if (!dtDBTime.HasValue)
                {
                    throw new Exception(CDbFunctions.S_MSG_DB_NOT_ACCESSIBLE);
                }

                DateTime dt = dtDBTime.Value;

                // Wait-only mode filters in SQL on the integer value of Status.Wait; with false,
                // the select has no where clause and reads every row.
                string sFilter = bWaitOnly? "where STATE = 0" : "";

                string sqlCmd = string.Format(@"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE
from SYS_WIEDERVORLAGE
{0}",sFilter);

                SysWiedervorlageInfos wvis = GetByQuery(con, sqlCmd);

                if (wvis.Error == null)
                {
                    if (wvis.Result != null && wvis.Result.Length > 0)
                    {
                        // Unlike GetByDateAndEmpfaenger, this compares full timestamps. With a
                        // server time of 10 March 14:00, a reminder at 13:59 is kept and one at
                        // exactly 14:00 is left out.
                        var lst = from item in wvis.Result.Cast<SysWiedervorlageInfo>()
                                  where item.WV_DATUM.Ticks < dt.Ticks
                                  select item;

                        wvis = new SysWiedervorlageInfos()
                        {
                            Result = lst.ToArray()
                        };
                    }

                    return wvis;
                }

                else
                {
                    throw new Exception(wvis.Error.ErrorMsg);
                }
            }
            catch (Exception ex)
            {
                infos.Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, ex.Message));
            }

            return infos;
        }

        /// <summary>
        /// Copies an existing reminder into SYS_WIEDERVORLAGE_ARC together with a DATUMSTEMPEL
        /// taken from the database server clock, and returns the copied values. The source row in
        /// SYS_WIEDERVORLAGE is not removed here.
        /// </summary>
        public static SysWiedervorlageArcInfo SaveInArcTable(string sUID, DBType dbtype, OdbcConnection con)
        {
            SysWiedervorlageArcInfo wvi = new SysWiedervorlageArcInfo();

            string sMsgFailed = "Das Speichern ist fehlgeschlagen.";

            if (con == null)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sMsgFailed));

                return wvi;
            }

            if (string.IsNullOrEmpty(sUID))
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter sUID ist ungültig.", sMsgFailed));

                return wvi;
            }

            SysWiedervorlageInfo wviFind = SysWiedervorlage.GetByID(sUID, con);

            // A missing UID produces an error object; the branches below then do nothing, because
            // wviFind is null.
            if (wviFind == null)
            {
                wvi = new SysWiedervorlageArcInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("{0} Der Eintrag zu sUID existiert nicht in SYS_WIEDERVORLAGE ", sMsgFailed))
                };
            }

            if (wviFind != null && wviFind.Error == null)
            {
                OdbcCommand cmd = null;

                // This call and the exception thrown when it gives no time are outside the try
                // block, so that exception reaches the caller instead of being stored in Error.
                DateTime? dtDBTime = CDbFunctions.GetDBTime(dbtype, con);

                if (!dtDBTime.HasValue)
                {
                    throw new Exception(CDbFunctions.S_MSG_DB_NOT_ACCESSIBLE);
                }

                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    // The archive insert has fourteen positional values: the thirteen reminder
                    // columns plus DATUMSTEMPEL, which sits between FIBU and MODUL in the same
                    // order as the parameters below.
                    string cmdText = @"insert into SYS_WIEDERVORLAGE_ARC
(UID, HEFT_ID, WV_DATUM, AN_WEN, EMPFAENGERART, BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, DATUMSTEMPEL, MODUL, STATE) 
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    cmd = new OdbcCommand(cmdText, con);
                    cmd.Parameters.AddWithValue("", wviFind.UID);
                    cmd.Parameters.AddWithValue("", wviFind.HEFT_ID);
                    cmd.Parameters.AddWithValue("", wviFind.WV_DATUM);
                    cmd.Parameters.AddWithValue("", wviFind.AN_WEN);
                    cmd.Parameters.AddWithValue("", wviFind.EMPFAENGERART);
                    cmd.Parameters.AddWithValue("", wviFind.BETREFF);
                    cmd.Parameters.AddWithValue("", wviFind.VON_WEM);
                    cmd.Parameters.AddWithValue("", wviFind.MANDANTNR);
                    cmd.Parameters.AddWithValue("", wviFind.KANZLEI);
                    cmd.Parameters.AddWithValue("", wviFind.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", wviFind.FIBU);
                    // This is the DATUMSTEMPEL placeholder, filled with the server time read
                    // above.
                    cmd.Parameters.AddWithValue("", dtDBTime.Value);
                    cmd.Parameters.AddWithValue("", wviFind.MODUL);
                    cmd.Parameters.AddWithValue("", wviFind.STATE);

                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // On an insert failure only UID and Error are set here, and execution
                    // continues to the copy below.
                    wvi = new SysWiedervorlageArcInfo()
                    {
                        UID = sUID,
                        Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, ex.Message.ToString()))
                    };
                }

                // These assignments run whether or not the insert succeeded, so after a failure
                // the returned object carries both the Error and the record's values.
                wvi.UID = wviFind.UID;
                wvi.HEFT_ID = wviFind.HEFT_ID;
                wvi.WV_DATUM = wviFind.WV_DATUM;
                wvi.AN_WEN = wviFind.AN_WEN;
                wvi.EMPFAENGERART = wviFind.EMPFAENGERART;
                wvi.BETREFF = wviFind.BETREFF;
                wvi.VON_WEM = wviFind.VON_WEM;
                wvi.MANDANTNR = wviFind.MANDANTNR;
                wvi.KANZLEI = wviFind.KANZLEI;
                wvi.BETRIEBNR = wviFind.BETRIEBNR;
                wvi.FIBU = wviFind.FIBU;
                wvi.DATUMSTEMPEL = dtDBTime.Value;
                wvi.MODUL = wviFind.MODUL;
                wvi.STATE = wviFind.STATE;
            }

            // A failed lookup is reported with the lookup's error text, and no insert is
            // attempted.
            if (wviFind != null && wviFind.Error != null)
            {
                wvi = new SysWiedervorlageArcInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("{0}{1}{2}", sMsgFailed, Environment.NewLine, wviFind.Error.ErrorMsg))
                };
            }

            return wvi;
        }
    }
}
