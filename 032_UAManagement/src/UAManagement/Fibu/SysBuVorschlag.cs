/*
 * Manages booking proposals, which are sets of SYS_BU_VORSCHLAG rows that share one UID. A
 * LIEFERANTEN row points to its set through the column VORSCHLAG_UID. GetByPK resolves that column
 * with GetVorschlagUidByPK and then loads the rows with GetByID. CreateVorschlagUidForPK writes a
 * new UID to the LIEFERANTEN row. Create inserts the items under a UID, and Update replaces all
 * items of a UID by deleting them and then inserting each item again. Every method opens the
 * passed connection if needed and leaves it open. Errors come back as CManageError or BoolResult,
 * although some methods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    public class SysBuVorschlag
    {

        #region SysBuVorschlag

        /// <summary>
        /// Never catches anything, so err is always null and database exceptions reach the caller.
        /// </summary>
        public static string GetVorschlagUidByPK(int MandNr, int nFibu, int nKanzlei, int nBetriebNr, long nPersonenKontoNr, int nSA, string sKundenNr, OdbcConnection con, out CManageError err)
        {
            err = null;
            // The placeholders expect FIBU first and MANDNR second, which is why the parameters
            // below are not added in argument order.
            string sSQL = @"select VORSCHLAG_UID from LIEFERANTEN l where l.FIBU = ? and l.MANDNR = ? and l.KANZLEI = ? and l.BETRIEBNR = ? and NR = ? and SA = ? AND KUNDENNR =?";
            if (con.State != ConnectionState.Open) con.Open();
            using (OdbcCommand cmd = new OdbcCommand(sSQL, con))
            {
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", MandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nPersonenKontoNr);
                cmd.Parameters.AddWithValue("", nSA);
                cmd.Parameters.AddWithValue("", sKundenNr);
                string sUID = "";
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first matching row is read.
                    if (reader.Read())
                    {
                        sUID = reader["VORSCHLAG_UID"].ToString();
                    }
                }
                // A missing row and a stored empty or NULL VORSCHLAG_UID both end up as null, so
                // the caller cannot tell these cases apart.
                if (string.IsNullOrEmpty(sUID))
                    return null;

                return sUID;
            }
        }
        /// <summary>
        /// Generates a new UID and writes it to every LIEFERANTEN row that matches the seven key
        /// values, replacing any earlier UID.
        /// </summary>
        public static string CreateVorschlagUidForPK(int MandNr, int nFibu, int nKanzlei, int nBetriebNr, long nPersonenKontoNr, int nSA, string sKundenNr, OdbcConnection con)
        {
            string sSQL = @"UPDATE LIEFERANTEN SET VORSCHLAG_UID = ? WHERE FIBU = ? AND MANDNR = ? AND KANZLEI = ? AND BETRIEBNR = ? AND NR = ? AND SA = ? AND KUNDENNR = ?";
            if (con.State != ConnectionState.Open) con.Open();
            using (OdbcCommand cmd = new OdbcCommand(sSQL, con))
            {
                // Format "N" gives 32 hex digits with no hyphens, and ToUpper makes the letters
                // uppercase.
                string sNewUID = Guid.NewGuid().ToString("N").ToUpper();
                cmd.Parameters.AddWithValue("", sNewUID);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", MandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nPersonenKontoNr);
                cmd.Parameters.AddWithValue("", nSA);
                cmd.Parameters.AddWithValue("", sKundenNr);
                // The UID is returned even when nCount is 0, so the caller receives a UID that no
                // row refers to.
                int nCount = cmd.ExecuteNonQuery();
                return sNewUID;
            }
        }
        /// <summary>
        /// Returns null both when the supplier row has no UID and when GetByID finds no rows under
        /// that UID.
        /// </summary>
        public static SysBuVorschlagInfos GetByPK(int MandNr, int nFibu, int nKanzlei, int nBetriebNr, long nPersonenKontoNr, int nSA, string sKundenNr, OdbcConnection con, out CManageError err)
        {
            err = null;
            if (con.State != ConnectionState.Open) con.Open();
            // err is overwritten by GetByID on the next call, so only errors from loading the
            // items reach the caller.
            string sVorschlagUID = SysBuVorschlag.GetVorschlagUidByPK(MandNr, nFibu, nKanzlei, nBetriebNr, nPersonenKontoNr, nSA, sKundenNr, con, out err);
            if (string.IsNullOrEmpty(sVorschlagUID))
                return null;
            return SysBuVorschlag.GetByID(sVorschlagUID, con, out err);
        }
        /// <summary>
        /// Returns null when no row exists for the UID and also when reading fails; in the failure
        /// case err is set as well.
        /// </summary>
        public static SysBuVorschlagInfos GetByID(string sUID, OdbcConnection con, out CManageError err)
        {
            err = null;
            SysBuVorschlagInfos info = null;
            if (con.State != ConnectionState.Open) con.Open();
            // Ordering by POS makes Items come back in position order.
            string sqlText = "select POS, GKONTO, BU, KOST1, KOST2, UKNR, TEXT, ART, WERT, STEUER_SATZ from SYS_BU_VORSCHLAG\r\n    where UID = ? order by  POS";
            try
            {
                using (OdbcCommand command = new OdbcCommand(sqlText, con))
                {
                    command.Parameters.AddWithValue("", sUID);
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        List<SysBuVorschlagInfo> Items = new List<SysBuVorschlagInfo>();
                        while (reader.Read())
                        {
                            SysBuVorschlagInfo item = new SysBuVorschlagInfo();
                            int iVal = -1;
                            long lVal = -1;

                            // Missing or unreadable values get defaults: POS, WERT and STEUER_SATZ
                            // become 0; GKONTO and BU become -1.
                            item.POS = int.TryParse(reader["POS"].ToString(), out iVal) ? iVal : 0;
                            item.GKONTO = (!reader.IsDBNull(reader.GetOrdinal("GKONTO"))) && (long.TryParse(reader["GKONTO"].ToString(), out lVal)) ? lVal : -1;
                            item.BU = (!reader.IsDBNull(reader.GetOrdinal("BU"))) && int.TryParse(reader["BU"].ToString(), out iVal) ? iVal : -1;
                            if (!reader.IsDBNull(reader.GetOrdinal("KOST1")))
                                item.KOST1 = reader["KOST1"].ToString();
                            if (!reader.IsDBNull(reader.GetOrdinal("KOST2")))
                                item.KOST2 = reader["KOST2"].ToString();
                            SysBuVorschlagInfo.VorschlagsArt artVal;
                            // Enum.TryParse accepts the member name or a number, so "BETRAG" or
                            // its numeric value both parse, and a NULL or unknown text gives
                            // (VorschlagsArt)(-1).
                            item.ART = (!reader.IsDBNull(reader.GetOrdinal("ART"))) && Enum.TryParse<SysBuVorschlagInfo.VorschlagsArt>(reader["ART"].ToString(), out artVal) ? artVal : (SysBuVorschlagInfo.VorschlagsArt)(-1);
                            double dVal;
                            item.WERT = !reader.IsDBNull(reader.GetOrdinal("WERT")) && double.TryParse(reader["WERT"].ToString(), out dVal) ? dVal : 0;
                            // A direct cast with no NULL check: a NULL or non-int UKNR throws, the
                            // catch sets err, and the whole method returns null.
                            item.UKNR = (int)reader["UKNR"];
                            item.TEXT = reader["TEXT"].ToString();
                            item.STEUER_SATZ = int.TryParse(reader["STEUER_SATZ"].ToString(), out iVal) ? iVal : 0;

                            Items.Add(item);
                        }
                        // Zero rows leave info null instead of returning an empty set.
                        if (Items.Count > 0)
                        {
                            info = new SysBuVorschlagInfos()
                            {
                                UID = sUID,
                                Items = Items.ToArray()
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = new CManageError("Das SysBuVorschlagInfos-Objekt konnte nicht erstellt werden.", ex);
            }
            return info;
        }
        /// <summary>
        /// Replaces all stored items of buvorschInfos.UID with the items passed in, reusing one
        /// command for the delete and then for each insert.
        /// </summary>
        public static BoolResult Update(SysBuVorschlagInfos buvorschInfos, OdbcConnection con)
        {
            BoolResult result = new BoolResult() { Result = true };
            if (con.State != ConnectionState.Open) con.Open();
            // Deleting first means an empty Items array leaves the UID with no rows.
            using (OdbcCommand command = new OdbcCommand("delete from SYS_BU_VORSCHLAG\r\n    where UID = ? ", con))
            {
                try
                {
                    command.Parameters.AddWithValue("", buvorschInfos.UID);
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    result.Result = false;
                    result.Error = new CManageError("SysBuVorschlagInfos mit UID:" + buvorschInfos.UID + " konnten nicht gespeichert werden. Fehler beim Löschen.");
                    // If the delete fails, no insert is attempted.
                    return result;
                }
                if (result.Error == null)
                {
                    try
                    {
                        // A null Items throws here, and the catch below turns that into Result
                        // false.
                        foreach (var item in buvorschInfos.Items)
                        {
                            // Clearing the parameters is needed because the same command object is
                            // reused, and each insert must have exactly eleven parameters in
                            // column order.
                            command.Parameters.Clear();
                            command.CommandText = "insert into SYS_BU_VORSCHLAG (UID, POS, GKONTO, BU, KOST1, KOST2, UKNR, TEXT, ART, WERT, STEUER_SATZ)\tvalues (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            command.Parameters.AddWithValue("", buvorschInfos.UID);
                            command.Parameters.AddWithValue("", item.POS);
                            command.Parameters.AddWithValue("", item.GKONTO);
                            command.Parameters.AddWithValue("", item.BU);
                            // A null string is sent as DBNull.Value so the column gets SQL NULL.
                            if (item.KOST1 == null)
                                command.Parameters.AddWithValue("", DBNull.Value);
                            else
                            {
                                command.Parameters.AddWithValue("", item.KOST1);
                            }
                            if (item.KOST2 == null)
                                command.Parameters.AddWithValue("", DBNull.Value);
                            else
                            {
                                command.Parameters.AddWithValue("", item.KOST2);
                            }
                            command.Parameters.AddWithValue("", item.UKNR);
                            if (item.TEXT == null)
                                command.Parameters.AddWithValue("", DBNull.Value);
                            else
                            {
                                command.Parameters.AddWithValue("", item.TEXT);
                            }
                            // The enum goes straight to AddWithValue, and GetByID reads it back
                            // through Enum.TryParse on the column's text.
                            command.Parameters.AddWithValue("", item.ART);
                            command.Parameters.AddWithValue("", item.WERT);
                            command.Parameters.AddWithValue("", item.STEUER_SATZ);
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception)
                    {
                        result.Result = false;
                        result.Error = new CManageError("SysBuVorschlagInfos mit UID:" + buvorschInfos.UID + " konnten nicht gespeichert werden. Fehler beim Speichern in DB.");
                        return result;
                    }
                }
            }
            return result;

        }
        /// <summary>
        /// Validates its arguments and returns a BoolResult with Result false and an error when con
        /// is null or sUID is empty.
        /// </summary>
        public static BoolResult Delete(string sUID, OdbcConnection con)
        {
            string errHeader = @"Der Eintrag in SYS_BU_VORSCHLAG konnte nicht gelöscht werden.";

            if (con == null)
            {
                string sErr = string.Format(@"{0} Der Parameter con ist ungültig.", errHeader);
                return new BoolResult() { Error = new CManageError(sErr) };
            }

            if (string.IsNullOrEmpty(sUID))
                return new BoolResult() { Error = new CManageError(string.Format("{0} Der Parameter UID ist ungültig.", errHeader)) };

            BoolResult result = new BoolResult() { Result = true };
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                OdbcCommand command = new OdbcCommand(@"select count(*) from SYS_BU_VORSCHLAG where UID = ? ", con);
                command.Parameters.AddWithValue("", sUID);
                object objVal = command.ExecuteScalar();
                int nCount = -1;
                // When the count is missing, unparsable or 0, the code only records an error
                // message; it still runs the delete, and Result stays true.
                if (objVal == null || !int.TryParse(objVal.ToString(), out nCount) || nCount == 0)
                {
                    result.Error = new CManageError();
                    // nCount is 0 either when the count really is 0 or when TryParse fails, so
                    // both cases get the message that the entry does not exist.
                    if (nCount == 0)
                        result.Error.ErrorMsg = "Der Eintrag in SYS_BU_VORSCHLAG existiert nicht";
                    else
                        result.Error.ErrorMsg = errHeader;
                }
                // The UID parameter added for the count query is still on the command and is used
                // again here.
                command.CommandText = @"delete from SYS_BU_VORSCHLAG where UID = ?";
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(string.Format("{0}{1}Delete_Exception: {2}", errHeader, Environment.NewLine, ex.Message));
                // The exception is rethrown, so the caller gets the exception and this result
                // object is never returned.
                throw;
            }

            return result;
        }
        /// <summary>
        /// Turns an ART value into display text; for example "REST" gives "Restbetrag" and "XYZ"
        /// comes back unchanged.
        /// </summary>
        public static string GetDescription2Art(string sArtVelue)
        {
            string sVal = sArtVelue;
            SysBuVorschlagInfo.VorschlagsArt art;
            // A numeric string parses as well, and a number with no matching case, such as "99",
            // is returned unchanged.
            if (Enum.TryParse<SysBuVorschlagInfo.VorschlagsArt>(sArtVelue, out art))
            {
                switch (art)
                {
                    case SysBuVorschlagInfo.VorschlagsArt.NICHT_GESETZT:
                        sVal = @"Nicht gesetzt";
                        break;
                    case SysBuVorschlagInfo.VorschlagsArt.BETRAG:
                        sVal = @"Bruttobetrag";
                        break;
                    case SysBuVorschlagInfo.VorschlagsArt.PERCENT_RESTBETRAG:
                        sVal = @"% Restbetrag";
                        break;
                    case SysBuVorschlagInfo.VorschlagsArt.PERCENT_GESAMTBETRAG:
                        sVal = @"% Gesamtbetrag";
                        break;
                    case SysBuVorschlagInfo.VorschlagsArt.REST:
                        sVal = @"Restbetrag";
                        break;
                }
            }
            return sVal;
        }

        /// <summary>
        /// Inserts every item under the proposal's UID and returns the object that was passed in,
        /// with Error set if an insert fails.
        /// </summary>
        internal static SysBuVorschlagInfos Create(SysBuVorschlagInfos buchungsVorschlag, OdbcConnection con)
        {
            // rc is the same object as buchungsVorschlag, so clearing Error and assigning a UID
            // change the caller's object.
            SysBuVorschlagInfos rc = buchungsVorschlag;
            rc.Error = null;
            if (con.State != ConnectionState.Open) con.Open();
            using (OdbcCommand command = new OdbcCommand("insert into SYS_BU_VORSCHLAG (UID, POS, GKONTO, BU, KOST1, KOST2, UKNR, TEXT, ART, WERT, STEUER_SATZ)\tvalues (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", con))
            {
                if (rc.Error == null)
                {
                    try
                    {
                        // An empty UID gets a new 32-digit uppercase hex GUID, which the caller
                        // can read back from the returned object.
                        if (string.IsNullOrEmpty(buchungsVorschlag.UID))
                            buchungsVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();
                        // Rows are only added and nothing is deleted first, so an existing UID
                        // that is reused gets extra rows rather than replacing them, unlike
                        // Update.
                        foreach (var item in buchungsVorschlag.Items)
                        {
                            command.Parameters.Clear();
                            command.CommandText = "insert into SYS_BU_VORSCHLAG (UID, POS, GKONTO, BU, KOST1, KOST2, UKNR, TEXT, ART, WERT, STEUER_SATZ)\tvalues (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            command.Parameters.AddWithValue("", buchungsVorschlag.UID);
                            command.Parameters.AddWithValue("", item.POS);
                            command.Parameters.AddWithValue("", item.GKONTO);
                            command.Parameters.AddWithValue("", item.BU);
                            if (item.KOST1 == null)
                                command.Parameters.AddWithValue("", DBNull.Value);
                            else
                            {
                                command.Parameters.AddWithValue("", item.KOST1);
                            }
                            if (item.KOST2 == null)
                                command.Parameters.AddWithValue("", DBNull.Value);
                            else
                            {
                                command.Parameters.AddWithValue("", item.KOST2);
                            }
                            command.Parameters.AddWithValue("", item.UKNR);
                            if (item.TEXT == null)
                                command.Parameters.AddWithValue("", DBNull.Value);
                            else
                            {
                                command.Parameters.AddWithValue("", item.TEXT);
                            }
                            command.Parameters.AddWithValue("", item.ART);
                            command.Parameters.AddWithValue("", item.WERT);
                            command.Parameters.AddWithValue("", item.STEUER_SATZ);
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows inserted before the failing item are not deleted here.
                        rc.Error = new CManageError("SysBuVorschlagInfos mit UID:" + buchungsVorschlag.UID + " konnten nicht gespeichert werden. Fehler beim Speichern in DB.", ex);
                        return rc;
                    }
                }
            }
            return rc;
        }
        #endregion SysBuVorschlag
    }
}
