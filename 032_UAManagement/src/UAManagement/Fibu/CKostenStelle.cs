/*
 * Manages cost-centre rows in SYS_KOSTENSTELLEN_460 over an ODBC connection, together with their
 * keyword rows in SYS_SCHLAGWOERTER, which point to a cost centre by storing its ID in ID_GRUPPE.
 * A row is addressed either by the six-part key MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE and
 * ART, or by its ID string. Create, Update and the delete methods keep keyword rows in step with
 * the cost-centre row. The read methods either left join the keywords or load them through
 * CSys_Schlagwort. Most failures come back as a CManageError inside the result object, and no
 * method here closes the connection. The XML import and export methods map DsXMLKostenstellen or
 * DsXMLKostenstellen2 data sets to and from these records; import tries Update first and falls
 * back to Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Data;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Static-only helper with no fields, so every call depends only on its arguments and the
    /// database contents.
    /// </summary>
    public class CKostenStelle
    {
        /// <summary>
        /// Builds a KostenStelleInfo from the arguments and checks that no row with the same
        /// six-part key exists. It then inserts the row and adds one keyword row per entry in
        /// sArrSchlagwoerter. Argument, lookup and keyword failures come back in Error on the
        /// returned object. A failing insert returns null instead, so callers have to handle both a
        /// null result and an object with Error set.
        /// </summary>
        public static KostenStelleInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle, string sBezeichnung, int nArt, OdbcConnection con, string sID = null, string[] sArrSchlagwoerter = null)
        {
            KostenStelleInfo kStI = new KostenStelleInfo();
            // Shared start of the error messages below; the specific reason is appended after it.
            string sErrFircPrefix = "Das Objekt KostenStelleInfo konnte nicht erzeugt werden.";
            if (con == null)
            {
                kStI.Error = new CManageError($"{sErrFircPrefix} Der Parameter con ist null.");
                return kStI;
            }
            // Only a length above 255 is rejected; null or empty descriptions pass through and are
            // stored as given.
            if (!String.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                kStI.Error = new CManageError($"{sErrFircPrefix} Der Parameter sBezeichnung ist ungültig.");
                return kStI;
            }
            kStI.MANDNR = nMandNr;
            kStI.KANZLEI = nKanzlei;
            kStI.FIBU = nFibu;
            kStI.BETRIEBNR = nBetriebNr;
            kStI.KOSTENSTELLE = sKostenstelle;
            kStI.BEZEICHNUNG = sBezeichnung;
            kStI.ART = nArt;
            // A null, empty or whitespace sID gets a new GUID in "N" format, which is 32 hex
            // digits without hyphens, upper-cased. A given sID is stored unchanged and is not
            // checked for GUID form.
            if (String.IsNullOrWhiteSpace(sID))
            {
                kStI.ID = Guid.NewGuid().ToString("N").ToUpper();
            }
            else
            {
                kStI.ID = sID;
            }
            // Built before the lookup so that the "already exists" message can name the key and
            // the chosen ID.
            string sPSMsg = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, sKostenstelle, nArt, kStI.ID);
            string sSql = "select count(MANDNR) from SYS_KOSTENSTELLEN_460 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";

            try
            {
                // The connection is opened only if it is not already open, and it stays open
                // afterwards for the caller and for the insert below.
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                cmd.Parameters.AddWithValue("", kStI.MANDNR);
                cmd.Parameters.AddWithValue("", kStI.KANZLEI);
                cmd.Parameters.AddWithValue("", kStI.FIBU);
                cmd.Parameters.AddWithValue("", kStI.BETRIEBNR);
                cmd.Parameters.AddWithValue("", kStI.KOSTENSTELLE);
                cmd.Parameters.AddWithValue("", kStI.ART);
                object queryResult = cmd.ExecuteScalar();
                int nExist = -1;
                // A null scalar gives the generic prefix message. An unparsable value makes
                // TryParse set nExist to 0, which also gives the generic text. A count of exactly
                // 1 is reported as a duplicate with the key in the message. A count of 0 leaves
                // Error null, so the insert runs.
                if (queryResult == null || !int.TryParse(queryResult.ToString(), out nExist) || nExist == 1)
                {
                    kStI.Error = new CManageError();
                    if (nExist == 1)
                        kStI.Error.ErrorMsg = $"Die Kostenstelle [{sPSMsg}] existiert schon.";
                    else
                        kStI.Error.ErrorMsg = sErrFircPrefix;
                }
            }
            catch (Exception e)
            {
                // Exceptions from opening or counting are folded into Error, and that also stops
                // the insert below.
                kStI.Error = new CManageError($"{sErrFircPrefix}{Environment.NewLine}{e.Message}");
            }

            // The insert runs only when neither the argument checks nor the duplicate check set
            // Error.
            if (kStI.Error == null)
            {
                try
                {
                    // ODBC binds "?" placeholders by position, so the eight values below must
                    // follow this column order; the empty parameter names play no part.
                    // BEZEICHNUNG is written to the BESCHREIBUNG column.
                    sSql = "insert into SYS_KOSTENSTELLEN_460 (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, BESCHREIBUNG, ART, ID) values (?,?,?,?,?,?,?,?)";
                    OdbcCommand cmd = new OdbcCommand(sSql, con);
                    cmd.Parameters.AddWithValue("", kStI.MANDNR);
                    cmd.Parameters.AddWithValue("", kStI.KANZLEI);
                    cmd.Parameters.AddWithValue("", kStI.FIBU);
                    cmd.Parameters.AddWithValue("", kStI.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", kStI.KOSTENSTELLE);
                    cmd.Parameters.AddWithValue("", kStI.BEZEICHNUNG);
                    cmd.Parameters.AddWithValue("", kStI.ART);
                    cmd.Parameters.AddWithValue("", kStI.ID);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // On insert failure the method returns null rather than an object with Error.
                    // This drops the exception text.
                    return null;
                }

                // Keywords are written only after the insert succeeded, because each one points to
                // kStI.ID through ID_GRUPPE.
                if (sArrSchlagwoerter != null && sArrSchlagwoerter.Length >0)
                {
                    List<CSys_SchlagwortInfo> liSchlagwoerter = new List<CSys_SchlagwortInfo>();
                    CSys_Schlagwort SysSchlagwort = new CSys_Schlagwort();
                    foreach (var sw in sArrSchlagwoerter)
                    {
                        // Each keyword row gets its own new upper-case GUID as key, while the
                        // cost-centre ID links it to its group.
                        CSys_SchlagwortInfo SchlagwortInfo = new CSys_SchlagwortInfo()
                        {
                            PKey = new CSys_SchlagwortKey() { ID = Guid.NewGuid().ToString("N").ToUpper() },
                            ID_GRUPPE = kStI.ID,
                            SCHLAGWORT = sw
                        };
                        var createResult = SysSchlagwort.Create(SchlagwortInfo, con);
                        // The first failing keyword ends the method with Error set. The
                        // cost-centre row and any keyword rows created before it stay in the
                        // database, and SCHLAGWOERTER is not filled.
                        if (createResult.Error)
                        {
                            kStI.Error = new CManageError($"Das Eintragen von mindestens einen Schlagwort ist fehlgeschlagen.{Environment.NewLine}{createResult.Message}");
                            return kStI;
                        }
                        // Collects the first entry of the Data returned by Create for each
                        // keyword, so SCHLAGWOERTER mirrors the inserted rows in input order.
                        liSchlagwoerter.Add(createResult.Data[0]);
                    }
                    kStI.SCHLAGWOERTER = liSchlagwoerter.ToArray();
                }
            }

            return kStI;
        }

        /// <summary>
        /// Deletes one cost centre by its six-part key. It first reads the row's ID, then removes
        /// keyword rows whose ID_GRUPPE is that ID, and finally deletes the cost-centre row.
        /// Returns null on success, and also when the row is missing and bIgnoreNotExistErr is
        /// true. In every other case it returns a CManageError.
        /// </summary>
        public static CManageError Delete(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle, int nArt, OdbcConnection con, bool bIgnoreNotExistErr=false)
        {
            CManageError kStError = null;
            // The ID is passed as an empty string, so the messages show the key with a blank ID.
            string sPSMsg = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, sKostenstelle, nArt, "");
            string sErrFircPrefix = $"Die Kostenstelle [{sPSMsg}] konnte nicht gelöscht werden.";
            if(con == null)
            {
                kStError = new CManageError($"{sErrFircPrefix} Der Parameter con ist null.");
                return kStError;
            }
            try
            {
                string sSql = "select ID from SYS_KOSTENSTELLEN_460 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ?";
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", sKostenstelle);
                cmd.Parameters.AddWithValue("", nArt);
                if (con.State != ConnectionState.Open) con.Open();
                string sID = null;
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first matching row's ID is used for the keyword delete.
                    if (reader.Read())
                        sID = reader["ID"].ToString();
                    else if (!bIgnoreNotExistErr)
                    {
                        kStError = new CManageError();
                        kStError.ErrorMsg = $"Die Kostenstelle [{sPSMsg}] existiert nicht.";
                    }
                    else
                    {
                        // Returning here leaves the using block, which disposes the reader, and
                        // reports success for a missing row.
                        return null;
                    }
                }
                if(kStError == null)
                {
                    // DBNull.ToString() gives an empty string, so a null ID skips only the keyword
                    // delete; the cost-centre row is still removed.
                    if (!string.IsNullOrWhiteSpace(sID))
                    {
                        // The same command object is reused for each statement. Clearing the
                        // parameters first means only the values for the new placeholders are
                        // bound.
                        cmd.Parameters.Clear();
                        // Keywords are removed before the cost-centre row they point to.
                        cmd.CommandText = "delete from SYS_SCHLAGWOERTER where ID_GRUPPE =? ";
                        cmd.Parameters.AddWithValue("", sID);
                        cmd.ExecuteNonQuery();
                    }

                    // The final delete uses the six-part key again rather than the ID. It
                    // therefore removes every row with that key.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from SYS_KOSTENSTELLEN_460 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", sKostenstelle);
                    cmd.Parameters.AddWithValue("", nArt);
                    cmd.ExecuteNonQuery();
                }

            }
            catch (Exception e)
            {
                // Any exception, including one from opening the connection, becomes the returned
                // error with the key in its message.
                kStError = new CManageError($"{sErrFircPrefix}{Environment.NewLine}{e.Message}");
            }
            return kStError;
        }

        /// <summary>
        /// Deletes all cost centres of the client in this Fibu. Its keyword rows are not deleted
        /// here.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
        {
            // Starts as success; only the catch below turns Result to false.
            BoolResult bResult = new BoolResult(true, null);
            // No null check and no open here. The connection must already be open, otherwise
            // ExecuteNonQuery throws and the catch reports the failure.
            OdbcCommand cmd = new OdbcCommand("", con);
            // FIBU is the third placeholder although the method takes nBetriebNr before nFibu. The
            // values below follow the placeholder order, not the argument order.
            cmd.CommandText = "delete from SYS_KOSTENSTELLEN_460 where MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=?";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nFibu);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                bResult.Result = false;
                bResult.Error = new CManageError($"Fehler beim Löschen der Kostenstellen für MandNr: {nMandNr}- Kanzlei: {nKanzlei} - BetriebNr: {nBetriebNr}");
            }
            return bResult;
        }

        /// <summary>
        /// Deletes a cost centre by ID after checking that at least one row carries it. Keyword
        /// rows of that ID are removed first, then the cost-centre rows. Returns null on success or
        /// a CManageError.
        /// </summary>
        public static CManageError DeleteByID(string sID, OdbcConnection con)
        {
            CManageError kStError = null;
            // Only the ID is known here, so the key fields are passed as null and print as empty
            // in the message.
            string sPSMsg = GetPSMsgString(null, null, null, null, null, null, sID);
            string sErrFircPrefix = $"Die Kostenstelle [{sPSMsg}] konnte nicht gelöscht werden.";
            if (con == null)
            {
                kStError = new CManageError($"{sErrFircPrefix} Der Parameter con ist null.");
                return kStError;
            }
            try
            {
                string sSql = "select count(MANDNR) from SYS_KOSTENSTELLEN_460 where ID = ?";
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                cmd.Parameters.AddWithValue("", sID);
                if (con.State != ConnectionState.Open) con.Open();
                object queryResult = cmd.ExecuteScalar();
                int nExist = -1;
                // A count of 0 gives "does not exist". An unparsable value also ends there,
                // because TryParse sets nExist to 0. Only a null scalar gives the generic prefix.
                // Any positive count goes ahead.
                if (queryResult == null || !int.TryParse(queryResult.ToString(), out nExist) || nExist == 0)
                {
                    kStError = new CManageError();
                    if (nExist == 0)
                        kStError.ErrorMsg = $"Die Kostenstelle [{sPSMsg}] existiert nicht.";
                    else
                        kStError.ErrorMsg = sErrFircPrefix;
                }
                if (kStError == null)
                {
                    // Parameters are cleared so that only the ID is bound to the single
                    // placeholder of each delete.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from SYS_SCHLAGWOERTER where ID_GRUPPE =? ";
                    cmd.Parameters.AddWithValue("", sID);
                    cmd.ExecuteNonQuery();

                    cmd.Parameters.Clear();
                    // Deletes every cost-centre row with this ID.
                    cmd.CommandText = "delete from SYS_KOSTENSTELLEN_460 where ID = ? ";
                    cmd.Parameters.AddWithValue("", sID);
                    cmd.ExecuteNonQuery();
                }

            }
            catch (Exception e)
            {
                // Here the exception text comes first and the prefix after it.
                kStError = new CManageError($"{Environment.NewLine}{e.Message}{sErrFircPrefix}");
            }
            return kStError;
        }

        /// <summary>
        /// Reads BESCHREIBUNG for one six-part key. Returns a StringResult with Result set when
        /// found, and with Error on a null connection or a database exception. Returns null when no
        /// row matches, so callers must check for null before reading Error.
        /// </summary>
        public static StringResult GetDescription(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle, int nArt, OdbcConnection con)
        {
            StringResult sr = new StringResult();
            if (con == null)
            {
                sr.Error = new CManageError("Der Parameter con ist null.");
                return sr;
            }
            string sSql = "select BESCHREIBUNG from SYS_KOSTENSTELLEN_460 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", sKostenstelle);
                cmd.Parameters.AddWithValue("", nArt);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // A DBNull description becomes an empty string through ToString, so an
                        // empty Result may mean either an empty or a missing description.
                        sr.Result = reader["BESCHREIBUNG"].ToString();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                sr.Error = new CManageError($"Die Beschreibung der Kostenstelle kann nicht ermittelt werden. {Environment.NewLine}{e.Message}");
                return sr;
            }
            return sr;
        }

        /// <summary>
        /// Loads one cost centre and its keywords by the six-part key with one left-join query.
        /// With bExistCheck set, a count query runs first and null comes back when the count is 0.
        /// Without the check, an unmatched key returns an object with default fields and no Error.
        /// </summary>
        public static KostenStelleInfo GetByPKey(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle, int nArt, OdbcConnection con, bool bExistCheck=true)
        {
            KostenStelleInfo kStI = new KostenStelleInfo();
            if (con == null)
            {
                kStI.Error = new CManageError("Der Parameter con ist null.");
                return kStI;
            }
            try
            {
                string sSql = "select count(MANDNR) from SYS_KOSTENSTELLEN_460 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                // nCount is reused below as the out variable for parsing ART.
                int nCount = -1;
                if (bExistCheck)
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", sKostenstelle);
                    cmd.Parameters.AddWithValue("", nArt);

                    object queryResult = cmd.ExecuteScalar();

                    // A null scalar sets Error with a message and skips the join query. An
                    // unparsable value leaves nCount at 0 through TryParse, so it leads to the
                    // null return just like a missing row.
                    if (queryResult == null || !int.TryParse(queryResult.ToString(), out nCount) || nCount == 0)
                    {
                        kStI.Error = new CManageError();
                        if (nCount == 0)
                        {
                            // The Error just assigned is dropped together with the object; callers
                            // see only null.
                            return null;
                        }
                        kStI.Error.ErrorMsg = "Die Kostenstelle kann nicht erstellt werden.";
                    }

                }


                if (kStI.Error == null)
                {
                    // Clears the six values the count query may have bound. Without bExistCheck
                    // the list is already empty.
                    cmd.Parameters.Clear();
                    // The left join yields one row per keyword, or one row with null keyword
                    // columns when there are none. The cost-centre columns repeat on every row.
                    cmd.CommandText = "select "
                        +"MANDNR,KANZLEI,FIBU,BETRIEBNR,"
                        +"KOSTENSTELLE,BESCHREIBUNG,ART, kst.ID, ssw.SCHLAGWORT, ssw.ID as SW_ID"
                        + " from SYS_KOSTENSTELLEN_460 as kst left join SYS_SCHLAGWOERTER as ssw on (kst.ID = ssw.ID_GRUPPE)"
                        + " where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", sKostenstelle);
                    cmd.Parameters.AddWithValue("", nArt);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        // The ordinals of ART, ID and SW_ID are used for the DBNull checks below.
                        int nIndexKST = reader.GetOrdinal("KOSTENSTELLE");
                        int nIndex_ART = reader.GetOrdinal("ART");
                        int nIndexID = reader.GetOrdinal("ID");
                        int nIndexSW = reader.GetOrdinal("SW_ID");
                        // The first row fills the cost-centre fields. The four key numbers come
                        // from the arguments rather than from the row.
                        if (reader.Read())
                        {
                            kStI.KOSTENSTELLE = reader["KOSTENSTELLE"].ToString();
                            kStI.BEZEICHNUNG = reader["BESCHREIBUNG"].ToString();
                            // A null or non-numeric ART becomes 0.
                            kStI.ART = (reader.IsDBNull(nIndex_ART) || !int.TryParse(reader["ART"].ToString(), out nCount)) ? 0 : nCount;
                            kStI.ID = reader["ID"].ToString();
                            kStI.MANDNR = nMandNr;
                            kStI.KANZLEI = nKanzlei;
                            kStI.FIBU = nFibu;
                            kStI.BETRIEBNR = nBetriebNr;

                            List<CSys_SchlagwortInfo> liWoerter = new List<CSys_SchlagwortInfo>();
                            // On the first row a keyword is added only when both ID and SW_ID are
                            // present. A cost centre without keywords therefore ends with an empty
                            // list.
                            if(!reader.IsDBNull(nIndexID) && !reader.IsDBNull(nIndexSW))
                                liWoerter.Add(new CSys_SchlagwortInfo
                                {
                                    ID_GRUPPE = reader["ID"].ToString(),
                                    PKey = new CSys_SchlagwortKey { ID = reader["SW_ID"].ToString() },
                                    SCHLAGWORT = reader["SCHLAGWORT"].ToString()
                                });

                            // Further rows are taken as more keyword matches of the same join and
                            // are added without the null check used for the first row.
                            while (reader.Read())
                            {
                                liWoerter.Add(new CSys_SchlagwortInfo
                                {
                                    ID_GRUPPE = reader["ID"].ToString(),
                                    PKey = new CSys_SchlagwortKey { ID = reader["SW_ID"].ToString() },
                                    SCHLAGWORT = reader["SCHLAGWORT"].ToString()
                                });
                            }
                            // When no keyword was found SCHLAGWOERTER keeps its default value
                            // rather than becoming an empty array.
                            if (liWoerter.Count > 0)
                                kStI.SCHLAGWOERTER = liWoerter.ToArray();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are wrapped together with the exception object; the fields filled so
                // far stay on kStI.
                kStI.Error = new CManageError("KostenstelleInfo kann nicht erstellt werden. ", e);
            }
            return kStI;
        }

        /// <summary>
        /// Loads one cost centre by ID. It counts the matches, reads the row through GetByQuery,
        /// then fetches its keywords with CSys_Schlagwort.GetByGroupId. Returns null when no row
        /// exists, the loaded object on success, or an object with Error.
        /// </summary>
        public static KostenStelleInfo GetById(string sID, OdbcConnection con)
        {
            KostenStelleInfo kStI = new KostenStelleInfo();
            if (con == null)
            {
                kStI.Error = new CManageError("Der Parameter con ist null.");
                return kStI;
            }
            try
            {
                string sSql = "select count(MANDNR) from SYS_KOSTENSTELLEN_460 where ID = ? ";
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, con);
                cmd.Parameters.AddWithValue("", sID);
                object queryResult = cmd.ExecuteScalar();
                int nCount = -1;
                // Same rule as GetByPKey: an unparsable value becomes 0 through TryParse and
                // returns null, while only a null scalar leads to the error message.
                if (queryResult == null || !int.TryParse(queryResult.ToString(), out nCount) || nCount == 0)
                {
                    kStI.Error = new CManageError();
                    if (nCount == 0)
                    {
                        return null;
                    }
                    
                    kStI.Error.ErrorMsg = "Die Kostenstelle kann nicht erstellt werden.";
                }

                if (kStI.Error == null)
                {
                    // No keyword join here; the keywords are loaded separately below.
                    sSql = "select "
                        + "MANDNR,KANZLEI,FIBU,BETRIEBNR,"
                        + "KOSTENSTELLE,BESCHREIBUNG, ART,ID"
                        + " from SYS_KOSTENSTELLEN_460 where ID = ? ";
                    KostenStelleInfos result = GetByQuery(con, sSql, sID);
                    if (result.Error == null)
                    {
                        if (result.Result != null)
                        {
                            // Only the first result is used even if more rows share the ID. The
                            // object returned is this one, not kStI.
                            KostenStelleInfo kStII = result.Result[0];
                            CSys_Schlagwort Schlagwoerter = new CSys_Schlagwort();
                            var directSchlagwoerter = Schlagwoerter.GetByGroupId(kStII.ID, con);
                            // A keyword lookup error is not passed on; it only leaves
                            // SCHLAGWOERTER null on a cost centre that loaded correctly.
                            if (!directSchlagwoerter.Error)
                                kStII.SCHLAGWOERTER = directSchlagwoerter.Data;
                            else
                                kStII.SCHLAGWOERTER = null;
                            return kStII;
                        }
                        // Reached when the count was positive but the read returned no rows.
                        return null;
                    }
                    kStI.Error = new CManageError($"KostenStelleInfo kann nicht erstellt werden. {Environment.NewLine}{result.Error.ErrorMsg}");
                    return kStI;
                }
            }
            catch (Exception e)
            {
                kStI.Error = new CManageError($"KostenstelleInfo kann nicht erstellt werden. {Environment.NewLine}{e.Message}");
            }
            return kStI;
        }
        /// <summary>
        /// Runs a select with positional parameters and maps each row to a KostenStelleInfo. It
        /// sets only the fields whose column names appear in the result set. Result stays null when
        /// there are no rows, and exceptions end up in Error.
        /// </summary>
        private static KostenStelleInfos GetByQuery(OdbcConnection con, string sSqlcmd, params object[] parameters)
        {
            KostenStelleInfos result = new KostenStelleInfos();
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");            
            }
            OdbcDataReader reader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);
                // Values are bound in the order given, which must match the order of the "?"
                // placeholders in sSqlcmd.
                if (parameters != null)
                {
                    foreach (object parameter in parameters)
                        cmd.Parameters.AddWithValue("", parameter);
                }
                reader = cmd.ExecuteReader();
                List<KostenStelleInfo> kstis = new List<KostenStelleInfo>();
                // Column names are collected so the mapping can skip columns the query did not
                // select. Dictionary.Add throws on a repeated name, so the query must not return
                // the same column name twice.
                Dictionary<string, int> columsList = new Dictionary<string, int>();  
                for (int i = 0;i< reader.VisibleFieldCount;i++)
                    columsList.Add(reader.GetName(i), i);
                int tmpInt;
                while (reader.Read())
                {
                    KostenStelleInfo kStI = new KostenStelleInfo();
                    // Numeric columns fall back to 0 on DBNull or on a non-integer value, for
                    // example a text column holding "abc".
                    if (columsList.ContainsKey("MANDNR"))
                        kStI.MANDNR = (!reader.IsDBNull(reader.GetOrdinal("MANDNR")) && int.TryParse(reader["MANDNR"].ToString(), out tmpInt)) ? tmpInt : 0;
                    if (columsList.ContainsKey("KANZLEI"))
                        kStI.KANZLEI = (!reader.IsDBNull(reader.GetOrdinal("KANZLEI")) && int.TryParse(reader["KANZLEI"].ToString(), out tmpInt)) ? tmpInt : 0;
                    if (columsList.ContainsKey("FIBU"))
                        kStI.FIBU = (!reader.IsDBNull(reader.GetOrdinal("FIBU")) && int.TryParse(reader["FIBU"].ToString(), out tmpInt)) ? tmpInt : 0;
                    if (columsList.ContainsKey("BETRIEBNR"))
                        kStI.BETRIEBNR = (!reader.IsDBNull(reader.GetOrdinal("BETRIEBNR")) && int.TryParse(reader["BETRIEBNR"].ToString(), out tmpInt)) ? tmpInt : 0;
                    if (columsList.ContainsKey("KOSTENSTELLE"))
                        kStI.KOSTENSTELLE = reader["KOSTENSTELLE"].ToString();
                    // The BESCHREIBUNG column fills the BEZEICHNUNG property.
                    if (columsList.ContainsKey("BESCHREIBUNG"))
                        kStI.BEZEICHNUNG = reader["BESCHREIBUNG"].ToString();
                    if (columsList.ContainsKey("ART"))
                        kStI.ART = ( !reader.IsDBNull(reader.GetOrdinal("ART")) && int.TryParse(reader["ART"].ToString(), out tmpInt)) ? tmpInt : 0;
                    if (columsList.ContainsKey("ID"))
                        kStI.ID = reader["ID"].ToString();
                    kstis.Add(kStI);
                }
                // Closed here on success; the finally block closes the reader when an exception
                // left it open.
                reader.Close();
                if(kstis.Count>0)
                    result.Result = kstis.ToArray();
            }
            catch (Exception e)
            {
                result.Error = new CManageError($"Das Objekt KostenStelleInfos konnte nicht erstellt werden.{Environment.NewLine}{e.Message}");
                return result;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }
            return result;
        }
        /// <summary>
        /// Loads all cost centres of one client, office, Fibu and business number with their
        /// keywords in one left-join query. The rows are then grouped by KOSTENSTELLE and ART. On
        /// success Result is an array, empty when nothing matches. On failure only Error is set.
        /// </summary>
        public static KostenStelleInfos GetByMandant(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, OdbcConnection con)
        {
            KostenStelleInfos result = new KostenStelleInfos();
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            // Sorting by KOSTENSTELLE and ART makes all rows of one cost centre adjacent, which
            // the grouping loop below relies on.
            string sSql = "select "
                        + "MANDNR,KANZLEI,FIBU,BETRIEBNR,"
                        + "KOSTENSTELLE,BESCHREIBUNG,ART, kst.ID, ssw.SCHLAGWORT, ssw.ID as SW_ID"
                        + " from SYS_KOSTENSTELLEN_460 as kst left join SYS_SCHLAGWOERTER as ssw on (kst.ID = ssw.ID_GRUPPE) "
                        +"where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? order by KOSTENSTELLE, ART";
            List<KostenStelleInfo> kStis = new List<KostenStelleInfo>();
            // Opened outside the try, so a failure to open throws to the caller instead of ending
            // up in Error.
            if (con.State != ConnectionState.Open) con.Open();
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sSql, con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        int nIndexKST = reader.GetOrdinal("KOSTENSTELLE");
                        int nIndex_ART = reader.GetOrdinal("ART");
                        int nIndexID = reader.GetOrdinal("ID");
                        int nIndexSW = reader.GetOrdinal("SW_ID");
                        // sOldKST holds the group key of the previous row; null means no row has
                        // been grouped yet.
                        string sOldKST = null;
                        string sKst = "";
                        // oldKSt is the cost centre being filled; KOSTENSTELLE null marks that it
                        // has not been started.
                        KostenStelleInfo oldKSt = new KostenStelleInfo();
                        oldKSt.KOSTENSTELLE = null;
                        List<CSys_SchlagwortInfo> liWoerter = new List<CSys_SchlagwortInfo>();

                        while (reader.Read())
                        {
                            // Group key, for example KOSTENSTELLE "100" with ART 2 gives "100:2".
                            // Rows with a null KOSTENSTELLE get no key and are skipped entirely.
                            sKst = !reader.IsDBNull(nIndexKST) ? $"{reader["KOSTENSTELLE"].ToString()}:{ reader["ART"].ToString()}" : null;
                            if(sKst!=null)
                            {
                                // When the key changes, the finished cost centre is stored with
                                // its collected keywords and a fresh one is started. Example: for
                                // rows 100:1, 100:1, 200:1 the third row stores 100:1 with up to
                                // two keywords and starts 200:1.
                                if(sOldKST != null && sKst != sOldKST)
                                {
                                    oldKSt.SCHLAGWOERTER = liWoerter.ToArray();
                                    kStis.Add(oldKSt);
                                    oldKSt = new KostenStelleInfo();
                                    oldKSt.KOSTENSTELLE = null;
                                    liWoerter = new List<CSys_SchlagwortInfo>();
                                }
                                // Fields are filled only from the first row of each group; later
                                // rows add keywords only.
                                if (oldKSt.KOSTENSTELLE == null)
                                {
                                    int nArt = 0;
                                    oldKSt.KOSTENSTELLE = reader["KOSTENSTELLE"].ToString();
                                    oldKSt.BEZEICHNUNG = reader["BESCHREIBUNG"].ToString();
                                    oldKSt.ART = (!reader.IsDBNull(nIndex_ART) && int.TryParse(reader["ART"].ToString(), out nArt)) ? nArt : 0;
                                    oldKSt.ID = reader["ID"].ToString();
                                    oldKSt.MANDNR = nMandNr;
                                    oldKSt.KANZLEI = nKanzlei;
                                    oldKSt.FIBU = nFibu;
                                    oldKSt.BETRIEBNR = nBetriebNr;
                                }
                                // Rows without a keyword, produced by the left join, add nothing.
                                // Such cost centres end with an empty keyword array.
                                if (!reader.IsDBNull(nIndexID) && !reader.IsDBNull(nIndexSW))
                                    liWoerter.Add(new CSys_SchlagwortInfo
                                    {
                                        ID_GRUPPE = reader["ID"].ToString(),
                                        PKey = new CSys_SchlagwortKey { ID = reader["SW_ID"].ToString() },
                                        SCHLAGWORT = reader["SCHLAGWORT"].ToString()
                                    });
                                sOldKST = sKst;
                            }
                        }
                        // The last group is never closed by a key change inside the loop, so it is
                        // stored here. The check skips this step when no usable row was read.
                        if (oldKSt.KOSTENSTELLE != null)
                        {
                            oldKSt.SCHLAGWOERTER = liWoerter.ToArray();
                            kStis.Add(oldKSt);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception text is not kept in this message.
                result.Error = new CManageError("Das Objekt KostenstelleInfos kann nicht erstellt werden.");
                return result;
            }

            result.Result = kStis.ToArray();
            return result;
        }
        /// <summary>
        /// Returns the description for one key, or an empty string when the connection is null, no
        /// row matches or the query throws. Unlike GetDescription it cannot tell these cases apart.
        /// Its argument order puts nArt before sKostenstelle, matching the placeholder order of its
        /// query.
        /// </summary>
        public static string GetBeschreibung(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, string sKostenstelle, OdbcConnection con)
        {
            string sBeschreibung = string.Empty;
            if (con == null)
            {
                return string.Empty;
            }
            string sSql = "select BESCHREIBUNG from SYS_KOSTENSTELLEN_460 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? AND ART = ? AND KOSTENSTELLE = ?";
            // Opened outside the try, so a failure to open throws to the caller rather than
            // returning an empty string.
            if (con.State != ConnectionState.Open) con.Open();
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sSql, con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nArt);
                    cmd.Parameters.AddWithValue("", sKostenstelle);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // A DBNull description also yields an empty string.
                            sBeschreibung = reader["BESCHREIBUNG"].ToString();
                        }
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
            return sBeschreibung;
        }

        /// <summary>
        /// Writes the description and ID of the existing cost centre that has newKStI's six-part
        /// key. When newKStI.SCHLAGWOERTER is set, it then replaces all of that cost centre's
        /// keywords. It returns Result false with Error when the row cannot be loaded. The import
        /// methods use that result to fall back to Create.
        /// </summary>
        public static BoolResult Update(KostenStelleInfo newKStI, OdbcConnection con)
        {
            BoolResult result = null;
            if (con == null)
            {
                result = new BoolResult();
                result.Result = false;
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            
            KostenStelleInfo oldKSt = null;
            // Loaded with the existence check, so a missing row comes back as null and ends the
            // update below.
            oldKSt = GetByPKey(newKStI.MANDNR, newKStI.KANZLEI, newKStI.FIBU, newKStI.BETRIEBNR, newKStI.KOSTENSTELLE, newKStI.ART, con);
            List<CDbFunctions.SQL_PARA> parasToChange = new List<CDbFunctions.SQL_PARA>();
            if (oldKSt == null || oldKSt.Error != null)
            {
                result = new BoolResult();
                result.Result = false;
                result.Error = new CManageError("Die Kostenstelle konnte nicht aktualisiert werden.");
                return result;
            }
            string sID = "";
            Guid id;

            // Picks the ID to store. A different, parseable new ID replaces the old one. When
            // the new ID is not a GUID or equals the old one, the old one is kept. Otherwise a
            // fresh 32-character upper-case GUID is made.
            if (newKStI.ID != oldKSt.ID && Guid.TryParse(newKStI.ID, out id))
            {
                sID = newKStI.ID;
            }
            else if (!Guid.TryParse(newKStI.ID, out id) || newKStI.ID == oldKSt.ID)
            {
                sID = oldKSt.ID;
            }
            else
            {
                sID = Guid.NewGuid().ToString("N").ToUpper();
            }
            // BESCHREIBUNG is written only when the description differs from the stored one.
            if (oldKSt.BEZEICHNUNG != newKStI.BEZEICHNUNG)
            {
                parasToChange.Add(new CDbFunctions.SQL_PARA("BESCHREIBUNG", newKStI.BEZEICHNUNG, false));
            }
            // ID is added in every case, so at least one column is written on each call.
            parasToChange.Add(new CDbFunctions.SQL_PARA("ID", sID, false));

            CDbFunctions.SQL_PARA[] para = parasToChange.ToArray();
            result = new BoolResult();
            result.Result = true;
            if (para.Length > 0)
            {
                // The key columns select the row to change. Their values come from newKStI, which
                // matched the loaded row.
                CDbFunctions.SQL_PARA[] conField = new CDbFunctions.SQL_PARA[] {
                    new CDbFunctions.SQL_PARA("MANDNR",newKStI.MANDNR,false),
                    new CDbFunctions.SQL_PARA("KANZLEI",newKStI.KANZLEI,false),
                    new CDbFunctions.SQL_PARA("FIBU",newKStI.FIBU,false),
                    new CDbFunctions.SQL_PARA("BETRIEBNR",newKStI.BETRIEBNR,false),
                    new CDbFunctions.SQL_PARA("KOSTENSTELLE",newKStI.KOSTENSTELLE,false),
                    new CDbFunctions.SQL_PARA("ART",newKStI.ART,false)
                };
                try
                {
                    // The boolean returned by CDbFunctions.InsertOrUpdateTable becomes Result and
                    // decides whether keywords are replaced.
                    result.Result = CDbFunctions.InsertOrUpdateTable("SYS_KOSTENSTELLEN_460",
                        conField, para, con, false);
                }
                catch (Exception e)
                {
                    result.Result = false;
                    result.Error = new CManageError($"Das Aktualisieren von SYS_KOSTENSTELLEN_460-Tabelle ist fehlgeschlagen. {Environment.NewLine}{e.Message}");
                    return result;
                }
            }
            // Keywords are replaced only when the table write succeeded and a keyword array was
            // given. A null array leaves existing keywords untouched, while an empty array removes
            // them all.
            if(result.Result && newKStI.SCHLAGWOERTER != null)
            {
                CSys_Schlagwort Schlagwoerter = new CSys_Schlagwort();
                // Old keywords are found by the old ID and new ones are linked to sID, so a
                // changed ID moves the keyword set to the new ID.
                var deleteOldSchlagwoerterResult = Schlagwoerter.DeleteByGroupID(oldKSt.ID, con);
                if (!deleteOldSchlagwoerterResult.Error)
                {
                    foreach (var newschlagwort in newKStI.SCHLAGWOERTER)
                    {
                        newschlagwort.ID_GRUPPE = sID;
                        // Neither a failed deletion nor a failed keyword insert changes Result,
                        // which stays true from the table write.
                        Schlagwoerter.Create(newschlagwort, con);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the key-and-ID text used in error messages. The nullable parameters let
        /// DeleteByID pass only the ID; null fields print as empty.
        /// </summary>
        private static string GetPSMsgString(int? nMandNr, int? nKanzlei, int? nFibu, int? nBetriebNr, string sKostenStelle, int? nArt, string sID)
        {
            return $"Mandantnummer: {nMandNr}, Kanzlei: {nKanzlei}, Fibu: {nFibu}, Betriebnummer: {nBetriebNr}, Kostenstelle: {sKostenStelle}, Art: {nArt} , ID: {sID}";
        }

        private static string GetPSMsgString(KostenStelleInfo kStI)
        {
            // Formats all six key fields and the ID of an existing info with the same text layout.
            return GetPSMsgString(kStI.MANDNR, kStI.KANZLEI, kStI.FIBU, kStI.BETRIEBNR, kStI.KOSTENSTELLE, kStI.ART, kStI.ID);
        }

        /// <summary>
        /// Field-by-field equality on description, type, the four key numbers, cost centre and ID;
        /// keywords and Error are not compared. Both arguments must be non-null, since the fields
        /// are read without a check.
        /// </summary>
        public static bool Compare(KostenStelleInfo arg1, KostenStelleInfo arg2)
        {
            return
                arg1.BEZEICHNUNG == arg2.BEZEICHNUNG
                && arg1.ART == arg2.ART
                && arg1.MANDNR == arg2.MANDNR
                && arg1.KANZLEI == arg2.KANZLEI
                && arg1.FIBU == arg2.FIBU
                && arg1.BETRIEBNR == arg2.BETRIEBNR
                && arg1.KOSTENSTELLE == arg2.KOSTENSTELLE
                && arg1.ID == arg2.ID;
        }

        /// <summary>
        /// Reports whether the cost centre is used as KOST1 or KOST2 in any SYS_KONTEN_VORSCHLAG
        /// row of this client. A row counts when a joined LIEFERANTEN row has the same four key
        /// numbers, or when its UID equals one of five Fibu UIDs. Result true means at least one
        /// such row exists; errors give false with Error.
        /// </summary>
        public static BoolResult CheckStandardKontierung(KostenStelleInfo CheckedInfo, OdbcConnection con)
        {
            BoolResult bResult = null;
            if (CheckedInfo == null)
            {
                bResult = new BoolResult();
                bResult.Result = false;
                bResult.Error = new CManageError("Der Parameter CheckedInfo ist null.");
                return bResult;
            }
            if (con == null)
            {
                bResult = new BoolResult();
                bResult.Result = false;
                bResult.Error = new CManageError("Der Parameter con ist null.");
                return bResult;
            }
            //an dieser Stelle brauchen wir einen Datensatz, der ein Fibu-UID hat, also hier baut man ODBC Command.
            string uidsString = "";
            List<object> liUids = new List<object>();
            OdbcCommand cmd;

            // Appends one "or UID = ?" for each type from 1 to 5. Each gets its UID from
            // Sys_Konten_Vorschlag.GetFibuUID with 0 as the long argument. The text is inserted
            // into the where clause after the LIEFERANTEN condition.
            for (int UIDType = 1; UIDType <= 5; UIDType++)
            {
                uidsString += "or UID = ? ";
                liUids.Add(Sys_Konten_Vorschlag.GetFibuUID(CheckedInfo.MANDNR, CheckedInfo.FIBU, CheckedInfo.KANZLEI, CheckedInfo.BETRIEBNR, 0L, UIDType));
            }
            // Placeholders bind in order: the four key numbers, the five UIDs, then the cost
            // centre twice for KOST1 and KOST2. That makes eleven values in total.
            cmd = new OdbcCommand(string.Format("select COUNT(*) from SYS_KONTEN_VORSCHLAG skv\r\nleft join LIEFERANTEN li on(skv.UID = li.VORSCHLAG_UID)\r\n" +
                "where ((li.MANDNR = ? and li.KANZLEI =? and li.FIBU = ? and li.BETRIEBNR = ?) {0} ) and (KOST1 = ? or KOST2 = ?)", uidsString), con);
            bResult = new BoolResult();
            try
            {
                cmd.Parameters.AddWithValue("", CheckedInfo.MANDNR);
                cmd.Parameters.AddWithValue("", CheckedInfo.KANZLEI);
                cmd.Parameters.AddWithValue("", CheckedInfo.FIBU);
                cmd.Parameters.AddWithValue("", CheckedInfo.BETRIEBNR);
                foreach (object uid in liUids)
                    cmd.Parameters.AddWithValue("", uid?.ToString());
                cmd.Parameters.AddWithValue("", CheckedInfo.KOSTENSTELLE);
                cmd.Parameters.AddWithValue("", CheckedInfo.KOSTENSTELLE);
                object result = cmd.ExecuteScalar();
                int nResult = -1;
                // Any count above 0 means the cost centre is referenced. A non-numeric value is
                // raised as an exception so that it ends in the catch below.
                if (int.TryParse(result.ToString(), out nResult))
                {
                    bResult = new BoolResult();
                    bResult.Result = nResult > 0;
                }
                else
                    throw new Exception("Fehler beim Verwenden des 'Count'-Befehls in SQL-Abfrage.");
            }
            catch (Exception e)
            {
                bResult = new BoolResult();
                bResult.Result = false;
                string sErrMsg = $"Beim Testen auf Existenz einer Verknüpfung mit der Tabelle \r\n'SYS_KONTO_VORSCHLAG' ist ein Fehler aufgetreten. {Environment.NewLine}{e.Message} ";
                bResult.Error = new CManageError(sErrMsg);
            }
            return bResult;
        }

        /// <summary>
        /// Imports cost centres from an XML file in the DsXMLKostenstellen format into the given
        /// client and type. For each row Update is tried first; if Update reports false the row is
        /// created instead. The first Create error stops the import. Returns null on success or a
        /// CManageError.
        /// </summary>
        public static CManageError ImpotrtXml(string 
            sImpFilePath, int nMandNr,int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
        {
            if (con == null || String.IsNullOrEmpty(sImpFilePath))
                return new CManageError("Ungültige Paremeter in CKostenStelle.ImpotrtXml");
            CManageError result = null;
            DsXMLKostenstellen kostenstellenDataSet = new DsXMLKostenstellen();
            DsXMLKostenstellen.KostenstellenDataTable kostenstellenDataTable = kostenstellenDataSet.Kostenstellen;
            try
            {
                // Reads only into the Kostenstellen table; an empty file or table leads to success
                // without any change.
                kostenstellenDataTable.ReadXml(sImpFilePath);
                if (kostenstellenDataTable.Rows.Count > 0)
                {
                    foreach (DsXMLKostenstellen.KostenstellenRow kostenstellenRow in kostenstellenDataTable.Rows)
                    {
                        KostenStelleInfo kStI = new KostenStelleInfo
                        {
                            MANDNR = nMandNr,
                            KANZLEI = nKanzlei,
                            FIBU = nFibu,
                            BETRIEBNR = nBetriebNr,
                            KOSTENSTELLE = kostenstellenRow.KOSTENSTELLE,
                            BEZEICHNUNG = kostenstellenRow.BEZEICHNUNG,
                            ART = nArt
                        };
                        // Update returns false when the key is not found or the write fails, which
                        // is the signal to create. kStI has no ID and no keywords, so an existing
                        // row keeps its stored ID and keywords.
                        if (!Update(kStI, con).Result)
                        {
                            KostenStelleInfo kStII = Create(kStI.MANDNR, kStI.KANZLEI, kStI.FIBU, kStI.BETRIEBNR, kStI.KOSTENSTELLE, kStI.BEZEICHNUNG, kStI.ART, con);
                            if (kStII.Error != null)
                            {
                                // Rows handled before the failing one stay in the database,
                                // because nothing is rolled back.
                                throw new Exception(kStII.Error.ErrorMsg);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = new CManageError($"Der XMLImport ist nicht erfolgreich.{Environment.NewLine}{e.Message}");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Writes the cost centres of one type to an XML file in the DsXMLKostenstellen format,
        /// with schema, holding only KOSTENSTELLE and BEZEICHNUNG. GetByMandant loads every type,
        /// and the ART filter below keeps the matching ones.
        /// </summary>
        public static CManageError ExportXML(string sExpFilePath, int nMandNr,
            int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
        {
            if (con == null || String.IsNullOrEmpty(sExpFilePath))
                return new CManageError("Ungültige Paremeter in CKostenStelle.ImpotrtXml");
            CManageError result = null;
            DsXMLKostenstellen kostenstellenDataSet = new DsXMLKostenstellen();
            DsXMLKostenstellen.KostenstellenDataTable kostenstellenDataTable = kostenstellenDataSet.Kostenstellen;
            try
            {
                KostenStelleInfos kostenStelleInfos = GetByMandant(nMandNr, nKanzlei, nFibu, nBetriebNr, con);
                if (kostenStelleInfos.Error == null)
                {
                    // With no cost centres GetByMandant returns an empty array, so the loop adds
                    // nothing and a file with an empty table is still written.
                    if (kostenStelleInfos.Result == null)
                    {
                        return null;
                    }
                    foreach (KostenStelleInfo kostenStelleInfo in kostenStelleInfos.Result)
                    {
                        if (kostenStelleInfo.ART == nArt)
                        {
                            DsXMLKostenstellen.KostenstellenRow kostenstellenRow = kostenstellenDataTable.NewKostenstellenRow();
                            kostenstellenRow.KOSTENSTELLE = kostenStelleInfo.KOSTENSTELLE;
                            kostenstellenRow.BEZEICHNUNG = kostenStelleInfo.BEZEICHNUNG;
                            kostenstellenDataTable.Rows.Add(kostenstellenRow);
                        }
                    }
                    // Only the Kostenstellen table is written here, not the whole data set.
                    kostenstellenDataTable.WriteXml(sExpFilePath, XmlWriteMode.WriteSchema);
                }
                else
                {
                    // Rethrown so that the catch below wraps the lookup error in the export
                    // message.
                    throw new Exception(kostenStelleInfos.Error.ErrorMsg);
                }
            }
            catch (Exception e)
            {
                result = new CManageError($"Der XMLEmport ist nicht erfolgreich.{Environment.NewLine}{e.Message}");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Works like ExportXML, but uses DsXMLKostenstellen2 and fills a second table with
        /// keywords, each linked to its cost-centre row. The whole data set is written, so both
        /// tables land in the file.
        /// </summary>
        public static CManageError ExportXML2(string sExpFilePath, int nMandNr,
            int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
        {
            if (con == null || String.IsNullOrEmpty(sExpFilePath))
                return new CManageError("Ungültige Paremeter in CKostenStelle.ImpotrtXml");
            CManageError result = null;
            DsXMLKostenstellen2 kostenstellenDataSet = new DsXMLKostenstellen2();
            DsXMLKostenstellen2.KOSTENSTELLENDataTable kostenstellenDataTable = kostenstellenDataSet.KOSTENSTELLEN;
            DsXMLKostenstellen2.SCHLAGWOERTERDataTable schlagwoerterDataTable = kostenstellenDataSet.SCHLAGWOERTER;
            try
            {
                KostenStelleInfos kostenStelleInfos = GetByMandant(nMandNr, nKanzlei, nFibu, nBetriebNr, con);
                if (kostenStelleInfos.Error == null)
                {
                    if (kostenStelleInfos.Result == null)
                    {
                        return null;
                    }
                    foreach (KostenStelleInfo kostenStelleInfo in kostenStelleInfos.Result)
                    {
                        if (kostenStelleInfo.ART == nArt)
                        {
                            DsXMLKostenstellen2.KOSTENSTELLENRow kostenstellenRow = kostenstellenDataTable.NewKOSTENSTELLENRow();
                            kostenstellenRow.KOSTENSTELLE = kostenStelleInfo.KOSTENSTELLE;
                            kostenstellenRow.BEZEICHNUNG = kostenStelleInfo.BEZEICHNUNG;
                            kostenstellenDataTable.Rows.Add(kostenstellenRow);
                            if (kostenStelleInfo.SCHLAGWOERTER != null)
                            {
                                foreach (var schlagwort in kostenStelleInfo.SCHLAGWOERTER)
                                {
                                    // Each keyword row carries the keyword's own ID, its text and
                                    // its parent cost-centre row; the parent link ties it to that
                                    // cost centre.
                                    schlagwoerterDataTable.AddSCHLAGWOERTERRow(schlagwort.PKey.ID, schlagwort.SCHLAGWORT, kostenstellenRow);
                                }
                            }
                        }
                    }
                    // Writing the data set rather than a single table keeps both tables and their
                    // schema in one file.
                    kostenstellenDataSet.WriteXml(sExpFilePath, XmlWriteMode.WriteSchema);
                }
                else
                {
                    throw new Exception(kostenStelleInfos.Error.ErrorMsg);
                }
            }
            catch (Exception e)
            {
                result = new CManageError($"Der XMLEmport ist nicht erfolgreich.{Environment.NewLine}{e.Message}");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Imports a DsXMLKostenstellen2 file. For each cost-centre row it gathers the keywords
        /// whose KOSTENSTELLE matches and gives them new keys. It then tries Update and falls back
        /// to Create, followed by explicit keyword inserts. Returns null on success or a
        /// CManageError.
        /// </summary>
        public static CManageError ImportXml2(string sImpFilePath, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
        {
            if (con == null || String.IsNullOrEmpty(sImpFilePath))
                return new CManageError("Ungültige Paremeter in CKostenStelle.ImpotrtXml");
            CManageError result = null;
            DsXMLKostenstellen2 kostenstellenDataSet = new DsXMLKostenstellen2();
            DsXMLKostenstellen2.KOSTENSTELLENDataTable kostenstellenDataTable = kostenstellenDataSet.KOSTENSTELLEN;
            DsXMLKostenstellen2.SCHLAGWOERTERDataTable schlagwoerterDataTable = kostenstellenDataSet.SCHLAGWOERTER;
            try
            {
                // Reads the whole data set, so both the cost-centre and keyword tables are filled
                // from the file.
                kostenstellenDataSet.ReadXml(sImpFilePath);
                if (kostenstellenDataTable.Rows.Count > 0)
                {
                    foreach (DsXMLKostenstellen2.KOSTENSTELLENRow drow in kostenstellenDataTable.Rows)
                    {
                        KostenStelleInfo kStI = new KostenStelleInfo
                        {
                            MANDNR = nMandNr,
                            KANZLEI = nKanzlei,
                            FIBU = nFibu,
                            BETRIEBNR = nBetriebNr,
                            KOSTENSTELLE = drow.KOSTENSTELLE,
                            BEZEICHNUNG = drow.BEZEICHNUNG,
                            ART = nArt
                        };

                        List<CSys_SchlagwortInfo> liSchlagwoerter = new List<CSys_SchlagwortInfo>();

                        // Keywords are matched to their cost centre by KOSTENSTELLE text only.
                        // Keyword IDs from the file are dropped and fresh upper-case GUIDs are
                        // used.
                        foreach (var sw in schlagwoerterDataTable.Where(f => f.KOSTENSTELLE == drow.KOSTENSTELLE))
                        {
                            liSchlagwoerter.Add(new CSys_SchlagwortInfo
                            {
                                PKey = new CSys_SchlagwortKey { ID = Guid.NewGuid().ToString("N").ToUpper() },
                                SCHLAGWORT = sw.SCHLAGWORT
                            });
                        }

                        // SCHLAGWOERTER stays null when no keyword matched. Update then leaves the
                        // stored keywords of an existing row untouched.
                        if(liSchlagwoerter.Count>0)
                            kStI.SCHLAGWOERTER = liSchlagwoerter.ToArray();

                        // For an existing row, Update replaces all its keywords with this set when
                        // the set is non-null.
                        BoolResult updateResult = Update(kStI, con);

                        if (!updateResult.Result)
                        {
                            // Create is called without the keyword array, so the keywords are
                            // inserted below with ID_GRUPPE set to the new cost centre's ID.
                            KostenStelleInfo newKostenstelle = Create(kStI.MANDNR, kStI.KANZLEI, kStI.FIBU, kStI.BETRIEBNR, 
                                kStI.KOSTENSTELLE, kStI.BEZEICHNUNG, kStI.ART, con);
                            if (newKostenstelle.Error != null)
                            {
                                // Stops the import at the first cost centre that cannot be
                                // created; earlier rows remain stored.
                                throw new Exception(newKostenstelle.Error.ErrorMsg);
                            }
                            CSys_Schlagwort schlagwort = new CSys_Schlagwort();

                            if (kStI.SCHLAGWOERTER != null)
                            {
                                foreach (var sw in kStI.SCHLAGWOERTER)
                                {
                                    sw.ID_GRUPPE = newKostenstelle.ID;
                                    // Results of these keyword inserts do not affect the return
                                    // value.
                                    schlagwort.Create(sw, con);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = new CManageError($"Der XMLImport ist nicht erfolgreich.{Environment.NewLine}{e.Message}");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Builds the same KostenStelleInfo that ImportXml2 builds for one row, without touching
        /// the database. Key fields come from the arguments, and keywords come from dtSchlagwoerter
        /// rows with the same KOSTENSTELLE. Each keyword gets a new GUID key and no ID_GRUPPE yet.
        /// SCHLAGWOERTER stays unset when none match.
        /// </summary>
        public static KostenStelleInfo ConvertKostenstellenRowToInfo(
            DsXMLKostenstellen2.KOSTENSTELLENRow ksRow,
            DsXMLKostenstellen2.SCHLAGWOERTERDataTable dtSchlagwoerter,
            int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt)
        {
            KostenStelleInfo kStI = new KostenStelleInfo
            {
                MANDNR = nMandNr,
                KANZLEI = nKanzlei,
                FIBU = nFibu,
                BETRIEBNR = nBetriebNr,
                KOSTENSTELLE = ksRow.KOSTENSTELLE,
                BEZEICHNUNG = ksRow.BEZEICHNUNG,
                ART = nArt
            };

            List<CSys_SchlagwortInfo> liSchlagwoerter = new List<CSys_SchlagwortInfo>();


            foreach (var sw in dtSchlagwoerter.Where(f => f.KOSTENSTELLE == ksRow.KOSTENSTELLE))
            {
                liSchlagwoerter.Add(new CSys_SchlagwortInfo
                {
                    
                    PKey = new CSys_SchlagwortKey { ID = Guid.NewGuid().ToString("N").ToUpper() },
                    SCHLAGWORT = sw.SCHLAGWORT
                });
            }
            if (liSchlagwoerter.Count > 0)
                kStI.SCHLAGWOERTER = liSchlagwoerter.ToArray();

            return kStI;

        }
    }
}
