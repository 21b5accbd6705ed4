/*
 * Reads and writes Sachkonten in KONTEN, keyed by MANDNR, KANZLEI, FIBU, BETRIEBNR and NR. Their
 * keywords live in SYS_SCHLAGWOERTER, linked through KONTEN.V_ID = ID_GRUPPE, and their
 * Unterkonten in SYS_UKNR, linked by the same key with SK_NR. Most methods open the given ODBC
 * connection if needed and leave it open. Failures mostly come back as a CManageError on the
 * result, though some paths return null or throw. GetById assembles an account with keywords and
 * Unterkonten, and Update compares against it to write only changed columns before rewriting
 * keywords and, on request, Unterkonten.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;

namespace UAManagement.Fibu
{
    public class SachKonto
    {
        /// <summary>
        /// Process-wide cache of the valid key combinations from SYS_MAND_KASSE, filled on the
        /// first IsKassenNummer call. It is reset to null when a call fails, so the next call
        /// reloads it; rows added to the table later are not seen until such a reload. Lookups rely
        /// on SysMandKasseHK's equality over its five values.
        /// </summary>
        private static HashSet<SysMandKasseHK> s_hsKassen;


        #region public methods

        /// <summary>
        /// Erzeugt ein einzelnes Sachkonto. 
        /// Falls ein oder mehrere Unterkontonnummer bei der Erzeugung des Sachkontos mit erzeugt werden sollen, müssen die Daten
        /// der Unterkontonnumer (UKNRInfo) in das Array unterkonten übergeben werden. 
        /// </summary>
        /// <param name="nMandNr">Die Mandantnummer</param>
        /// <param name="nKanzlei">Die Kanzleinummer</param>
        /// <param name="nFibu">Die Fibu Nummer</param>
        /// <param name="nBetriebNr">Die Betriebnummer</param>
        /// <param name="nNr">Die Sachkontonummer</param>
        /// <param name="sBezeichnung">Die Bezeichnung des neuen SachKontos</param>
        /// <param name="sKST">Die KST-Nummer des neuen SachKontos</param>
        /// <param name="sKTR">Die KTR-Nummer des neuen SachKontos</param>
        /// <param name="con">Connection zur Buchungsdatenbank</param>
        /// <param name="sSchlagWoerter">Die SchlagWoerter. Werden nicht eingetragen.</param>
        /// <param name="unterkonten">Ein Array von Unterkonten. Wird null übergeben, dann werden keine Unterkonten eingetragen.</param>
        /// <returns>Das neue Sachkonto als Objekt</returns>
        public static SachKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, string sBezeichnung, string sKST, string sKTR, OdbcConnection con,
            string[] sSchlagWoerter = null, UKNRInfo[] unterkonten = null)
        {
            SachKontoInfo retVal = new SachKontoInfo();
            string sPrimaryMessage = "Das Objekt SachKontoInfo konnte nicht erzeugt werden.";

            string sMessagePartSachKontoNummer = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);

            // Validation failures return at once, with Error set and none of the key fields filled
            // in.
            if (con == null)
            {
                retVal.Error = new CManageError($"{sPrimaryMessage} Der Parameter con ist null.");
                return retVal;
            }
            // BEZEICHNUNG may have up to 255 characters, KST up to 8 and KTR up to 19. A null or
            // empty KST or KTR is not an error; that column is simply left out of the insert.
            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                retVal.Error = new CManageError($"{sPrimaryMessage} Der Parameter sBezeichnung ist ungültig.");
                return retVal;
            }
            bool dontUseKST = string.IsNullOrEmpty(sKST);
            if (!dontUseKST && sKST.Length > 8)
            {
                retVal.Error = new CManageError($"{sPrimaryMessage} Der Parameter sKST ist ungültig.");
                return retVal;
            }
            bool dontUseKTR = string.IsNullOrEmpty(sKTR);
            if (!dontUseKTR && sKTR.Length > 19)
            {
                retVal.Error = new CManageError($"{sPrimaryMessage} Der Parameter sKTR ist ungültig.");
                return retVal;
            }
            retVal.MANDNR = nMandNr;
            retVal.KANZLEI = nKanzlei;
            retVal.FIBU = nFibu;
            retVal.BETRIEBNR = nBetriebNr;
            retVal.BEZEICHNUNG = sBezeichnung;
            retVal.NR = nNr;
            if (!dontUseKST)
            {
                retVal.KST = sKST;
            }
            if (!dontUseKTR)
            {
                retVal.KTR = sKTR;
            }



            OdbcCommand cmd = null;
            string sql = "select count(MANDNR) from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ?";
            // The outer catch covers failures of Open and command setup, and the inner one
            // failures of the count query. Both leave Error set, so no insert follows.
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                cmd = new OdbcCommand(sql, con);

                cmd.Parameters.AddWithValue("", retVal.MANDNR);
                cmd.Parameters.AddWithValue("", retVal.KANZLEI);
                cmd.Parameters.AddWithValue("", retVal.FIBU);
                cmd.Parameters.AddWithValue("", retVal.BETRIEBNR);
                cmd.Parameters.AddWithValue("", retVal.NR);

                try
                {
                    object o = cmd.ExecuteScalar();
                    int n = -1;
                    // A null or unparsable count gives the generic message, and a count of exactly
                    // 1 gives the "existiert schon" message with the key text. A count of 0 lets
                    // the insert go ahead.
                    if (o == null || !int.TryParse(o.ToString(), out n) || n == 1)
                    {
                        retVal.Error = new CManageError();
                        if (n == 1)
                        {

                            retVal.Error.ErrorMsg = $"Das Sachkonto [{sMessagePartSachKontoNummer}] existiert schon.";
                        }
                        else
                        {
                            retVal.Error.ErrorMsg = sPrimaryMessage;
                        }
                    }

                }
                catch (Exception ex)
                {
                    retVal.Error = new CManageError($"{sPrimaryMessage}{Environment.NewLine}{ex.Message}");
                }
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError($"{sPrimaryMessage}{Environment.NewLine}{ex.Message}");

            }
            if (retVal.Error == null)
            {

                try
                {

                    // The column and placeholder lists grow together. For example, KST "100" with
                    // an empty KTR gives "insert into KONTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR,
                    // NR, BESCHREIBUNG, KST) values (?,?,?,?,?,?,?)". The parameters below are
                    // added in that same order.
                    sql = $"insert into KONTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG{(dontUseKST ? "" : ", KST")}{(dontUseKTR ? "" : ", KTR")}) values (?,?,?,?,?,?{(dontUseKST ? "" : ",?")}{(dontUseKTR ? "" : ",?")})";
                    cmd = new OdbcCommand(sql, con);
                    cmd.Parameters.AddWithValue("", retVal.MANDNR);
                    cmd.Parameters.AddWithValue("", retVal.KANZLEI);
                    cmd.Parameters.AddWithValue("", retVal.FIBU);
                    cmd.Parameters.AddWithValue("", retVal.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", retVal.NR);
                    cmd.Parameters.AddWithValue("", retVal.BEZEICHNUNG);
                    if (!dontUseKST)
                    {
                        cmd.Parameters.AddWithValue("", retVal.KST);
                    }
                    if (!dontUseKTR)
                    {
                        cmd.Parameters.AddWithValue("", retVal.KTR);
                    }
                    cmd.ExecuteNonQuery();

                    // Each Unterkonto is created with the key values it carries itself, not with
                    // the new account's key, and UKNR.Create takes BETRIEBNR before FIBU. The loop
                    // stops at the first failure, but the KONTEN row and the Unterkonten already
                    // created stay in place.
                    if (unterkonten != null)
                    {
                        foreach (var uk in unterkonten)
                        {
                            UKNRInfo newUK;
                            newUK = UKNR.Create(uk.MANDNR, uk.KANZLEI, uk.BETRIEBNR, uk.FIBU, uk.SK_NR, uk.UKNR, uk.BEZEICHNUNG, con);

                            if (newUK == null || newUK.Error != null)
                            {
                                retVal.Error = new CManageError($"Fehler beim Erstellen der Unterkonten.{newUK.Error.ErrorMsg}");
                                break;
                            }

                        }
                    }

                }
                catch (Exception)
                {
                    // An exception from the insert or the Unterkonten step makes Create return
                    // null instead of an object with Error, so callers must handle both outcomes.
                    return null;
                }

            }
            return retVal;
        }
        /// <summary>
        /// Löscht ein Sachkonto.
        /// </summary>
        /// <param name="nMandNr">Die Mandantnummer</param>
        /// <param name="nKanzlei">Die Kanzleinummer</param>
        /// <param name="nFibu">Die Fibu Nummer</param>
        /// <param name="nBetriebNr">Die Betriebnummer</param>
        /// <param name="nNr">Die Sachkontonummer</param>
        /// <param name="con">Connection zur Buchungsdatenbank</param>
        /// <returns>Wenn das Löschen fehlschlägt, dann liefert die Methode ein Fehlerobjekt zurück</returns>
        public static CManageError Delete(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, OdbcConnection con)
        {
            CManageError retVal = null;
            string sMessagePartSachKontoNummer = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);
            string sMessagePart = $"Das Sachkonto [{sMessagePartSachKontoNummer}] konnte nicht gelöscht werden.";

            if (con == null)
            {
                retVal = new CManageError($"{sMessagePart} Der Parameter con ist null.");
                return retVal;

            }
            // The V_ID must be read before the KONTEN row is deleted, because it is the only link
            // to the account's keyword group.
            try
            {
                //Schlagwoerter Cascading Delete nicht moeglich, da SYS_SCHLAGWOERTER auch Pflichtangaben enthalten kann, die nicht zum Sachkonto gehoeren.
                string getSQL = "select V_ID from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ?";
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(getSQL, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nNr);


                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }



                string sIdGruppe = null;
                using (OdbcDataReader r = cmd.ExecuteReader())
                {

                    // If no row matches the key, the method returns an "existiert nicht" error and
                    // deletes nothing.
                    if (r.Read())
                    {
                        sIdGruppe = r["V_ID"].ToString();
                    }
                    else
                    {
                        retVal = new CManageError();
                        retVal.ErrorMsg = $"Das Sachkonto [{sMessagePartSachKontoNummer}] existiert nicht.";

                    }

                }
                // Three separate statements run in this order: keywords, then the KONTEN row, then
                // every SYS_UKNR row of the account. Each runs on its own, so a failure in a later
                // step leaves the earlier deletions done.
                if (retVal == null)
                {
                    // An empty or NULL V_ID means no keyword group, so only the account and its
                    // Unterkonten are deleted.
                    if (!string.IsNullOrWhiteSpace(sIdGruppe))
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "delete from SYS_SCHLAGWOERTER where ID_GRUPPE =? ";
                        cmd.Parameters.AddWithValue("", sIdGruppe);
                        cmd.ExecuteNonQuery();

                    }
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? ";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nNr);
                    cmd.ExecuteNonQuery();


                    cmd.Parameters.Clear();
                    // SYS_UKNR is matched with BETRIEBNR before FIBU, so the parameter order
                    // differs from the KONTEN statement above.
                    cmd.CommandText = "delete from SYS_UKNR where MANDNR =? and KANZLEI =? and BETRIEBNR =? and FIBU =? and SK_NR = ? ";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nNr);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The returned error carries the key text and the exception message.
                retVal = new CManageError($"{sMessagePartSachKontoNummer}.{Environment.NewLine}{ex.Message}");

            }

            return retVal;
        }
        /// <summary>
        /// Liefert ein Sachkonto Objekt. Falls das Sachkonto nicht existiert ist der Return Objekt null.
        /// </summary>
        /// <param name="nMandNr">Die Mandantnummer</param>
        /// <param name="nKanzlei">Die Kanzleinummer</param>
        /// <param name="nFibu">Die Fibu Nummer</param>
        /// <param name="nBetriebNr">Die Betriebnummer</param>
        /// <param name="nNr">Die Sachkontonummer</param>
        /// <param name="con">Connection zur Buchungsdatenbank</param>
        /// <returns></returns>
        public static SachKontoInfo GetById(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, OdbcConnection con)
        {
            // There are three outcomes. The method returns null when no row matches, an object
            // with Error when the count is null or a query throws, and otherwise the filled
            // account.
            SachKontoInfo retVal = new SachKontoInfo();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }

            try
            {
                string getSQL = @"select count(MANDNR) from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? ";
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(getSQL, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nNr);
                object o = cmd.ExecuteScalar();
                int n = -1;
                long nSachkontoNummer = 0;
                // A null count keeps n at -1 and yields an Error object. An unparsable count sets
                // n to 0 through TryParse and, like a real count of 0, makes the method return
                // null.
                if (o == null || !int.TryParse(o.ToString(), out n) || n == 0)
                {
                    retVal.Error = new CManageError();

                    if (n == 0)
                    {//Wenn kein Sachkonto zu den angegebenen Parameteren gefunden wurde, dann returniere null.
                        return null;
                    }

                    retVal.Error.ErrorMsg = $"Das Sachkonto kann nicht erstellt werden.";

                }

                if (retVal.Error == null)
                {


                    cmd.Parameters.Clear();
                    // The left join returns one row per keyword, or a single row with NULL keyword
                    // columns when there are none. The first row fills the account fields, and
                    // each row may add one keyword.
                    cmd.CommandText = @"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,BESCHREIBUNG,KST,KTR, V_ID,  ssw.SCHLAGWORT, ssw.ID as SW_ID
from KONTEN as k left join SYS_SCHLAGWOERTER as ssw on (k.V_ID = ssw.ID_GRUPPE) 
where MANDNR =  ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and NR = ?
";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nNr);

                    using (OdbcDataReader r = cmd.ExecuteReader())
                    {
                        int iSachkontonummerIndex = r.GetOrdinal("NR");
                        int iV_IDindex = r.GetOrdinal("V_ID");
                        int iSW_ID_Index = r.GetOrdinal("SW_ID");

                        if (r.Read())
                        {
                            List<CSys_SchlagwortInfo> lsSchlagwoerter = new List<CSys_SchlagwortInfo>();


                            // A NULL or non-numeric NR becomes 0. BESCHREIBUNG, KST and KTR go
                            // through ToString, so NULL columns become empty strings.
                            retVal.NR = (!r.IsDBNull(iSachkontonummerIndex) && long.TryParse(r["NR"].ToString(), out nSachkontoNummer)) ? nSachkontoNummer : 0;
                            retVal.BEZEICHNUNG = r["BESCHREIBUNG"].ToString();
                            retVal.KST = r["KST"].ToString();
                            retVal.KTR = r["KTR"].ToString();
                            retVal.MANDNR = nMandNr;
                            retVal.KANZLEI = nKanzlei;
                            retVal.FIBU = nFibu;
                            retVal.BETRIEBNR = nBetriebNr;

                            if (!r.IsDBNull(iV_IDindex) && !r.IsDBNull(iSW_ID_Index))
                            {

                                lsSchlagwoerter.Add(new CSys_SchlagwortInfo()
                                {
                                    ID_GRUPPE = r["V_ID"].ToString(),
                                    PKey = new CSys_SchlagwortKey() { ID = r["SW_ID"].ToString() },
                                    SCHLAGWORT = r["SCHLAGWORT"].ToString()

                                });
                            }
                            while (r.Read())
                            {
                                if (!r.IsDBNull(iV_IDindex) && !r.IsDBNull(iSW_ID_Index))
                                {

                                    lsSchlagwoerter.Add(new CSys_SchlagwortInfo()
                                    {
                                        ID_GRUPPE = r["V_ID"].ToString(),
                                        PKey = new CSys_SchlagwortKey() { ID = r["SW_ID"].ToString() },
                                        SCHLAGWORT = r["SCHLAGWORT"].ToString()

                                    });
                                }
                            }
                            // SCHLAGWOERTER stays null when the account has no keywords, whereas
                            // GetByMandant always sets an array.
                            if (lsSchlagwoerter.Count > 0)
                            {
                                retVal.SCHLAGWOERTER = lsSchlagwoerter.ToArray();
                            }
                        }
                    }
                    // Unterkonten come from a separate query on the same connection and form an
                    // empty array when none exist. A cast failure there ends in the catch below.
                    retVal.Unterkonten = GetUnterkonten(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, con);

                }

            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError("SachKontoInfo kann nicht erstellt werden.", ex);
            }

            return retVal;
        }


        /// <summary>
        /// Returns the account's BEZEICHNUNG, or, when nUKNr is not -1, the BEZEICHNUNG of that
        /// Unterkonto. Any failure, absent row or exception yields an empty string, including a
        /// null connection, because its State access throws inside the try.
        /// </summary>
        public static string GetDescription(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long lGKONTO, int nUKNr, OdbcConnection odbcCon)
        {
            string desc = "";

            // Example: lGKONTO 4400 with nUKNr -1 returns account 4400's BEZEICHNUNG. nUKNr 2
            // returns Unterkonto 2's BEZEICHNUNG, or "" if there is no such Unterkonto. lGKONTO 0
            // with nUKNr -1 returns "" without a query.
            if (lGKONTO <= 0 && nUKNr == -1)
            {
                desc = "";
            }
            else
            {
                try
                {
                    if (odbcCon.State != System.Data.ConnectionState.Open)
                    {
                        odbcCon.Open();
                    }
                    // This method's signature takes nBetriebNr before nFibu, while GetById takes
                    // nFibu first; the arguments are reordered here.
                    SachKontoInfo sk = SachKonto.GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, lGKONTO, odbcCon);
                    if (sk != null && sk.Error == null)
                    {
                        if (nUKNr != -1)
                        {
                            UKNRInfo uk = sk.Unterkonten.FirstOrDefault(f => f.UKNR == nUKNr);
                            if (uk != null)
                            {
                                desc = uk.BEZEICHNUNG;
                            }
                            else
                            {
                                desc = "";
                            }
                        }
                        else
                        {
                            desc = sk.BEZEICHNUNG;
                        }
                    }
                    else
                    {
                        desc = "";
                    }
                }
                catch (Exception)
                {
                    desc = "";
                }
            }
            return desc;
        }


        #endregion

        #region private methods

        /// <summary>
        /// Reads the account's V_ID, then loads that keyword group through
        /// CSys_Schlagwort.GetByGroupId. It returns an empty array when there is no V_ID or no
        /// account, and null when the group lookup reports an error. The connection must already be
        /// open.
        /// </summary>
        private static CSys_SchlagwortInfo[] GetSchlagWoerter(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, OdbcConnection con)
        {

            string V_ID = string.Empty;
            OdbcCommand cmd = new OdbcCommand("select V_ID from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ?", con);
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nFibu);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nNr);
            using (OdbcDataReader r = cmd.ExecuteReader())
            {


                if (r.Read())
                {
                    V_ID = r["V_ID"].ToString();
                }
            }
            if (!string.IsNullOrWhiteSpace(V_ID))
            {
                var sys_ssw_mngr = new CSys_Schlagwort();
                var sys_ssw_res = sys_ssw_mngr.GetByGroupId(V_ID, con);
                if (!sys_ssw_res.Error)
                {
                    return sys_ssw_res.Data;
                }
                else
                {
                    return null;
                }
            }
            return new CSys_SchlagwortInfo[] { };
        }

        /// <summary>
        /// The connection must already be open, and exceptions are not caught here. Parameters are
        /// bound in SYS_UKNR order, BETRIEBNR before FIBU, even though the signature lists FIBU
        /// first.
        /// </summary>
        public static UKNRInfo[] GetUnterkonten(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, OdbcConnection con)
        {
            List<UKNRInfo> uknrs = new List<UKNRInfo>();
            OdbcCommand cmd = new OdbcCommand("", con)
            {
                CommandText = "select * from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=?"
            };
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFibu);
            cmd.Parameters.AddWithValue("", nNr);
            using (OdbcDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // The direct casts require the columns to arrive as exactly int and long; any
                    // other column type throws InvalidCastException.
                    uknrs.Add(
                        new UKNRInfo()
                        {
                            BETRIEBNR = (int)r["BETRIEBNR"],
                            BEZEICHNUNG = r["BEZEICHNUNG"].ToString(),
                            FIBU = (int)r["FIBU"],
                            KANZLEI = (int)r["KANZLEI"],
                            MANDNR = (int)r["MANDNR"],
                            SK_NR = (long)r["SK_NR"],
                            UKNR = (int)r["UKNR"]
                        }
                    );
                }
            }
            return uknrs.ToArray();
        }

        /// <summary>
        /// Diese private Methode führt einen SQL-Command durch und liefert deren Resultat in einer SachKontoInfos Objekt.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="sSqlcmd"></param>
        /// <returns></returns>
        private static SachKontoInfos GetByQuery(OdbcConnection con, string sSqlcmd)
        {
            // Maps only the columns the given statement returns; properties whose column is absent
            // keep their defaults.
            SachKontoInfos retVal = new SachKontoInfos();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
            }
            OdbcDataReader r = null;
            try
            {

                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);

                r = cmd.ExecuteReader();
                System.Collections.Generic.List<SachKontoInfo> lsSachkonten = new System.Collections.Generic.List<SachKontoInfo>();
                System.Collections.Generic.Dictionary<string, int> dctColumns = new Dictionary<string, int>();

                // Column names are mapped to ordinals so that each property is read only when its
                // column exists. Two columns with the same name make Add throw, which ends in the
                // catch.
                for (int iField = 0; iField < r.VisibleFieldCount; iField++)
                {
                    dctColumns.Add(r.GetName(iField), iField);
                }

                int nDummyInt = 0;
                long nDummyLong = 0;

                while (r.Read())
                {
                    SachKontoInfo tmpSK = new SachKontoInfo();
                    if (dctColumns.ContainsKey("MANDNR"))
                    {
                        // NULL or non-numeric key columns become 0.
                        tmpSK.MANDNR = (!r.IsDBNull(r.GetOrdinal("MANDNR")) && int.TryParse(r["MANDNR"].ToString(), out nDummyInt)) ? nDummyInt : 0;
                    }
                    if (dctColumns.ContainsKey("KANZLEI"))
                    {
                        tmpSK.KANZLEI = (!r.IsDBNull(r.GetOrdinal("KANZLEI")) && int.TryParse(r["KANZLEI"].ToString(), out nDummyInt)) ? nDummyInt : 0;
                    }
                    if (dctColumns.ContainsKey("FIBU"))
                    {
                        tmpSK.FIBU = (!r.IsDBNull(r.GetOrdinal("FIBU")) && int.TryParse(r["FIBU"].ToString(), out nDummyInt)) ? nDummyInt : 0;
                    }
                    if (dctColumns.ContainsKey("BETRIEBNR"))
                    {
                        tmpSK.BETRIEBNR = (!r.IsDBNull(r.GetOrdinal("BETRIEBNR")) && int.TryParse(r["BETRIEBNR"].ToString(), out nDummyInt)) ? nDummyInt : 0;
                    }
                    if (dctColumns.ContainsKey("NR"))
                    {
                        tmpSK.NR = (!r.IsDBNull(r.GetOrdinal("NR")) && long.TryParse(r["NR"].ToString(), out nDummyLong)) ? nDummyLong : 0;
                    }
                    if (dctColumns.ContainsKey("BESCHREIBUNG"))
                    {
                        tmpSK.BEZEICHNUNG = r["BESCHREIBUNG"].ToString();
                    }
                    if (dctColumns.ContainsKey("KST"))
                    {
                        tmpSK.KST = r["KST"].ToString();
                    }
                    if (dctColumns.ContainsKey("KTR"))
                    {
                        tmpSK.KTR = r["KTR"].ToString();
                    }
                    lsSachkonten.Add(tmpSK);

                }
                r.Close();
                // Result stays null, not an empty array, when no row matched.
                if (lsSachkonten.Count > 0)
                {
                    retVal.Result = lsSachkonten.ToArray();
                }
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError($"Das Objekt SachKontoInfos konnte nicht erstellt werden.{Environment.NewLine}{ex.Message}");
                return retVal;
            }
            finally
            {
                // Closes the reader when the catch returned early or reading stopped with an
                // exception.
                if (r != null && !r.IsClosed)
                {
                    r.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Lists every account of the key, without a text filter and without the keyword
        /// restriction.
        /// </summary>
        public static SachKontoInfos GetByMandant(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, OdbcConnection con)
        {
            return GetByMandant(nMandNr, nKanzlei, nFibu, nBetriebNr, con, "", false);
        }

        /// <summary>
        /// Returns all accounts of one Mandant key ordered by NR, each with its keywords and
        /// Unterkonten. sFilter narrows the list by description, number or keyword.
        /// NoKontoKostDescription drops rows without a keyword, so accounts without keywords are
        /// left out entirely.
        /// </summary>
        public static SachKontoInfos GetByMandant(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, OdbcConnection con, string sFilter, bool NoKontoKostDescription)
        {
            SachKontoInfos ret = new SachKontoInfos();

            string filter = "";
            List<string> lsFilterParams = new List<string>();

            if (!string.IsNullOrEmpty(sFilter))
            {
                //Der Filter wird als Parameter übergeben, da sFilter direkt vom Controller kommt.
                string sLikeFilter = $"%{sFilter}%";

                string sNrFilter = "";
                int nIntTryParse;
                // A numeric filter also matches NR and keywords. For example, sFilter "44" with
                // NoKontoKostDescription false gives "and ( BESCHREIBUNG like(?) or NR like(?) or
                // SCHLAGWORT like(?) AND SCHLAGWORT IS NOT NULL )" with "%44%" bound three times.
                // AND binds tighter than OR, so IS NOT NULL applies only to the last LIKE.
                if (Int32.TryParse(sFilter, out nIntTryParse))
                {
                    sNrFilter = " or NR like(?) or SCHLAGWORT like(?) AND SCHLAGWORT IS NOT NULL";
                }
                if (!NoKontoKostDescription)
                {
                    filter = $" and ( BESCHREIBUNG like(?)  {sNrFilter} )";
                    lsFilterParams.Add(sLikeFilter);
                }
                else
                {
                    // This branch does not search BESCHREIBUNG. The clause has two placeholders,
                    // and a numeric filter appends two more, giving four bound values.
                    filter = $" and ( NR like(?) AND SCHLAGWORT IS NOT NULL or SCHLAGWORT like(? )  {sNrFilter} )";
                    lsFilterParams.Add(sLikeFilter);
                    lsFilterParams.Add(sLikeFilter);
                }
                // The number of values in lsFilterParams must equal the number of '?' in filter,
                // since they are bound by position after the four key values.
                if (sNrFilter.Length > 0)
                {
                    lsFilterParams.Add(sLikeFilter);
                    lsFilterParams.Add(sLikeFilter);
                }
            }

            string filter2 = "";
            if (NoKontoKostDescription)
            {
                filter2 = " AND SCHLAGWORT IS NOT NULL";
            }

            string sql = $@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,BESCHREIBUNG,KST,KTR, V_ID,  ssw.SCHLAGWORT, ssw.ID as SW_ID
from KONTEN as k left join SYS_SCHLAGWOERTER as ssw on (k.V_ID = ssw.ID_GRUPPE) 
where MANDNR =  ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? {filter} {filter2} 
order by NR";


            List<SachKontoInfo> lsSachkonten = new List<SachKontoInfo>();

            // Open runs outside the try, so a failing Open throws to the caller instead of
            // returning in Error.
            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }
            try
            {

                using (OdbcCommand cmd = new OdbcCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    foreach (string sFilterParam in lsFilterParams)
                    {
                        cmd.Parameters.AddWithValue("", sFilterParam);
                    }



                    using (OdbcDataReader r = cmd.ExecuteReader())
                    {
                        //fills the Sachkonten array
                        int iSachkontonummerIndex = r.GetOrdinal("NR");
                        int iV_IDindex = r.GetOrdinal("V_ID");
                        int iSW_ID_Index = r.GetOrdinal("SW_ID");

                        long nSachkontoNummerFromReader;
                        long nMinValSachkontoNr = long.MinValue;
                        long nSachkontoNummer = 0;

                        SachKontoInfo tmpSachkonto = new SachKontoInfo();//we set tmpSachkonto.NR = -1 to indicate that first element (SK) is getting set
                        tmpSachkonto.NR = -1;

                        List<CSys_SchlagwortInfo> lsSchlagwoerter = new List<CSys_SchlagwortInfo>();


                        // Rows arrive sorted by NR, one per keyword, and consecutive rows with the
                        // same NR form one account. nMinValSachkontoNr holds the previous row's
                        // NR, with long.MinValue meaning no row yet; a change of NR stores the
                        // finished account and starts a new one. Example: rows (4400, A), (4400,
                        // B) and (4500, none) give 4400 with keywords A and B, and 4500 with an
                        // empty array.
                        while (r.Read())
                        {
                            // A NULL or non-numeric NR counts as 0.
                            nSachkontoNummer = (!r.IsDBNull(iSachkontonummerIndex) && long.TryParse(r["NR"].ToString(), out nSachkontoNummerFromReader)) ? nSachkontoNummerFromReader : 0;
                            if (nMinValSachkontoNr != long.MinValue && nSachkontoNummer != nMinValSachkontoNr)
                            {
                                tmpSachkonto.SCHLAGWOERTER = lsSchlagwoerter.ToArray();
                                lsSachkonten.Add(tmpSachkonto);
                                tmpSachkonto = new SachKontoInfo();
                                tmpSachkonto.NR = -1;

                                lsSchlagwoerter = new List<CSys_SchlagwortInfo>();
                            }
                            if (tmpSachkonto.NR == -1)
                            {
                                tmpSachkonto.NR = nSachkontoNummer;
                                tmpSachkonto.BEZEICHNUNG = r["BESCHREIBUNG"].ToString();
                                tmpSachkonto.KST = r["KST"].ToString();
                                tmpSachkonto.KTR = r["KTR"].ToString();
                                tmpSachkonto.MANDNR = nMandNr;
                                tmpSachkonto.KANZLEI = nKanzlei;
                                tmpSachkonto.FIBU = nFibu;
                                tmpSachkonto.BETRIEBNR = nBetriebNr;
                            }


                            // A keyword is added only when both V_ID and SW_ID are non-NULL, so
                            // the single row of an account without keywords adds none.
                            if (!r.IsDBNull(iV_IDindex) && !r.IsDBNull(iSW_ID_Index))
                            {

                                lsSchlagwoerter.Add(new CSys_SchlagwortInfo()
                                {
                                    ID_GRUPPE = r["V_ID"].ToString(),
                                    PKey = new CSys_SchlagwortKey() { ID = r["SW_ID"].ToString() },
                                    SCHLAGWORT = r["SCHLAGWORT"].ToString()

                                });
                            }

                            nMinValSachkontoNr = nSachkontoNummer;
                        }
                        // Stores the last account after the loop. When no row was read, NR is
                        // still -1 and nothing is added, so Result becomes an empty array.
                        if (tmpSachkonto.NR != -1)
                        {
                            tmpSachkonto.SCHLAGWOERTER = lsSchlagwoerter.ToArray();
                            lsSachkonten.Add(tmpSachkonto);
                        }
                    }

                    //fill the unterkonten of all Sachkonten.
                    //The unterkonten in the SQL above can't be 
                    //fully filled in because of short resources (In performance-point of view).
                    for (int nSKIndex = 0; nSKIndex < lsSachkonten.Count; nSKIndex++)
                    {
                        SachKontoInfo tmpSK = lsSachkonten[nSKIndex];
                        tmpSK.Unterkonten = GetUnterkonten(nMandNr, nKanzlei, nFibu, nBetriebNr, tmpSK.NR, con);
                    }

                }
            }


            catch (Exception ex)
            {
                // On failure Result stays null and Error carries the exception.
                ret.Error = new CManageError($"Das Objekt SachKontoViewInfos kann nicht erstellt werden.", ex);
                return ret;
            }
            ret.Result = lsSachkonten.ToArray();
            return ret;
        }


        /// <summary>
        /// Aktualisiert die Bezeichnung, KST und KTR eines bestimmten Sachkontos sowie dessen Schlagwörter.
        /// </summary>
        /// <param name="newSK"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult Update(SachKontoInfo newSK, OdbcConnection con)
        {
            // Same as the full overload, with Unterkonten left untouched.
            return Update(newSK, false, con);

        }

        /// <summary>
        /// newSK must carry the account's key. Only BEZEICHNUNG, KST and KTR values that differ
        /// from the stored row are written. SCHLAGWOERTER null leaves keywords alone, an empty
        /// array removes them and clears V_ID, and a non-empty array replaces them. With
        /// bUpdateUnterkonten, all stored Unterkonten are deleted and those in newSK.Unterkonten
        /// are created.
        /// </summary>
        public static BoolResult Update(SachKontoInfo newSK, bool bUpdateUnterkonten, OdbcConnection con)
        {
            BoolResult retVal = null;
            if (con == null)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            // An account that does not exist, for which GetById returns null, ends in the same
            // generic failure as a read error.
            SachKontoInfo oldSK = GetById(newSK.MANDNR, newSK.KANZLEI, newSK.FIBU, newSK.BETRIEBNR, newSK.NR, con);
            List<UAManagement.Helpers.CDbFunctions.SQL_PARA> lssp = new List<UAManagement.Helpers.CDbFunctions.SQL_PARA>();
            if (oldSK == null || oldSK.Error != null)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                retVal.Error = new CManageError($"Das Sachkonto konnte nicht aktualisiert werden.");
                return retVal;
            }
            // GetById turns NULL columns into empty strings, so a null value in newSK counts as a
            // change and is written.
            if (oldSK.BEZEICHNUNG != newSK.BEZEICHNUNG)
            {
                lssp.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("BESCHREIBUNG", newSK.BEZEICHNUNG));
            }
            if (oldSK.KST != newSK.KST)
            {
                lssp.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("KST", newSK.KST));
            }
            if (oldSK.KTR != newSK.KTR)
            {
                lssp.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("KTR", newSK.KTR));
            }
            UAManagement.Helpers.CDbFunctions.SQL_PARA[] sp = lssp.ToArray();
            retVal = new BoolResult();
            retVal.Result = true;
            if (sp.Length > 0)
            {
                UAManagement.Helpers.CDbFunctions.SQL_PARA[] spKeys = new UAManagement.Helpers.CDbFunctions.SQL_PARA[]{
                    new UAManagement.Helpers.CDbFunctions.SQL_PARA("MANDNR",newSK.MANDNR),
                    new UAManagement.Helpers.CDbFunctions.SQL_PARA("KANZLEI",newSK.KANZLEI),
                    new UAManagement.Helpers.CDbFunctions.SQL_PARA("FIBU",newSK.FIBU),
                    new UAManagement.Helpers.CDbFunctions.SQL_PARA("BETRIEBNR",newSK.BETRIEBNR),
                    new UAManagement.Helpers.CDbFunctions.SQL_PARA("NR",newSK.NR)

                };

                try
                {
                    // Writes only the changed columns in sp to the row matched by the five key
                    // columns in spKeys.
                    retVal.Result = UAManagement.Helpers.CDbFunctions.InsertOrUpdateTable("KONTEN", spKeys, sp, con,false);

                }
                catch (Exception ex)
                {
                    retVal.Result = false;
                    retVal.Error = new CManageError($"Das Aktualisieren der KONTEN-Tabelle is fehlgeschlagen.{Environment.NewLine}{ex.Message}");

                    return retVal;
                }

            }
            // Keywords are handled only when the column update succeeded or nothing needed
            // writing.
            if (retVal.Result && newSK.SCHLAGWOERTER != null)
            {
                CSys_Schlagwort schwMngr = new CSys_Schlagwort();
                string sIDGruppe = string.Empty;
                // When the account had keywords, their group id is reused and the old entries are
                // deleted first, whatever the new list holds.
                if (oldSK.SCHLAGWOERTER != null && oldSK.SCHLAGWOERTER.Length > 0)
                {
                    sIDGruppe = oldSK.SCHLAGWOERTER[0].ID_GRUPPE;
                    schwMngr.DeleteByGroupID(oldSK.SCHLAGWOERTER[0].ID_GRUPPE, con);
                }
                if (newSK.SCHLAGWOERTER.Length > 0)
                {
                    if (string.IsNullOrWhiteSpace(sIDGruppe))
                    {
                        // A new group id is 32 uppercase hex digits in Guid "N" format. It is
                        // stored in KONTEN.V_ID before the keywords are created, so they link to
                        // the account.
                        sIDGruppe = Guid.NewGuid().ToString("N").ToUpper();
                        BoolResult setV_IDres = SachKonto.SetV_ID(oldSK, sIDGruppe, con);
                        if (setV_IDres.Error != null)
                        {
                            retVal.Result = false;
                            retVal.Error = new CManageError($"Der Wert der Spalte V_ID in der KONTEN-Tabelle konnte nicht aktualisiert werden. {Environment.NewLine}{setV_IDres.Error.ErrorMsg}");
                            return retVal;
                        }
                    }

                    foreach (var schlag in newSK.SCHLAGWOERTER)
                    {
                        // This assigns ID_GRUPPE on the caller's keyword objects, so newSK is
                        // changed by this call.
                        schlag.ID_GRUPPE = sIDGruppe;
                        var newSch = schwMngr.Create(schlag, con);
                        if (newSch.Error)
                        {
                            retVal.Result = false;
                            retVal.Error = new CManageError($"Mindestens ein Eintrag der Schlagwörtermenge konnte nicht aktualisiert werden. {Environment.NewLine}{newSch.Message}");
                            return retVal;
                        }
                    }

                }
                else if (newSK.SCHLAGWOERTER.Length == 0)
                {
                    // With an empty list, the old keywords were already deleted above and V_ID is
                    // set to NULL.
                    var res = SachKonto.SetV_ID(oldSK, null, con);
                    if (res.Error != null)
                    {
                        retVal.Result = false;
                        retVal.Error = new CManageError($"Der Wert der Spalte V_ID in der KONTEN-Tabelle konnte nicht aktualisiert werden. {Environment.NewLine}{res.Error.ErrorMsg}");
                        return retVal;
                    }

                }
            }
            if (bUpdateUnterkonten == true)
            {
                // The outcome of the delete does not affect what follows. Each Unterkonto is then
                // created with the key it carries itself.
                var deleteUKs = UKNR.DeleteBySachkonto(newSK.MANDNR, newSK.KANZLEI, newSK.BETRIEBNR, newSK.FIBU, newSK.NR, con);

                if (newSK.Unterkonten != null)
                {
                    // Creation continues past failures, and Result stays true even when an error
                    // is returned, so callers must check Error as well.
                    CManageError takenErr = null;
                    foreach (var u in newSK.Unterkonten)
                    {

                        var newUK = UKNR.Create(u.MANDNR, u.KANZLEI, u.BETRIEBNR, u.FIBU, u.SK_NR, u.UKNR, u.BEZEICHNUNG, con);
                        if (newUK.Error != null)
                        {
                            if (takenErr == null)
                            {//any way it must be only one Error, but for security we choose the first one.
                                takenErr = newUK.Error;
                            }

                        }
                    }
                    if (takenErr != null)
                    {
                        retVal.Error = takenErr;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Key text for error messages, e.g. "Mandantnummer: 1, Kanzlei: 2, Fibu: 3, Betriebnummer:
        /// 4, Sachkontonummer: 4400".
        /// </summary>
        private static string GetPSMsgString(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr)
        {
            return $"Mandantnummer: {nMandNr}, Kanzlei: {nKanzlei}, Fibu: {nFibu}, Betriebnummer: {nBetriebNr}, Sachkontonummer: {nNr}";

        }
        private static string GetPSMsgString(SachKontoInfo sk)
        {
            return GetPSMsgString(sk.MANDNR, sk.KANZLEI, sk.FIBU, sk.BETRIEBNR, sk.NR);

        }
        /// <summary>
        /// Compares the key and the three text fields using ordinal, case-sensitive string
        /// equality. Keywords and Unterkonten are not compared, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool Compare(SachKontoInfo arg1, SachKontoInfo arg2)
        {
            return
                arg1.BEZEICHNUNG == arg2.BEZEICHNUNG &&
                arg1.MANDNR == arg2.MANDNR &&
                arg1.KANZLEI == arg2.KANZLEI &&
                arg1.FIBU == arg2.FIBU &&
                arg1.BETRIEBNR == arg2.BETRIEBNR &&
                arg1.NR == arg2.NR &&
                arg1.KST == arg2.KST &&
                arg1.KTR == arg2.KTR;

        }

        /// <summary>
        /// Ermittelt bei der übergebene Mandant-, Kanzlei-, Fibu und BetriebNr die unbenutzte kleinste Sachkontonummer, die größer als
        /// die übergebene Zahl nBusyNumber ist. Dieser Methode erlaubt es unter anderem benutzerspezifische Nummernkreise anzulegen.
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nFibu"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nBusyNumber"></param>
        /// <param name="con"></param>
        /// <returns>Die Sachkontonummer, ansonsten liefert die Methode -1 zurück. </returns>
        public static long GetNextFreeNumber(int nMandNr, int nFibu, int nKanzlei, int nBetriebNr, long nBusyNumber, OdbcConnection con)
        {
            // The signature takes nFibu before nKanzlei, unlike Create and GetById, so positional
            // arguments must follow this order. The search pages through numbers above nBusyOffSet
            // in blocks of at most 1000. It ends with -1 when a query throws or the offset passes
            // int.MaxValue minus 1000.
            long retVal = -1;
            int nRecordsPerRequest = 1000;
            string getLowestSQL = $@"
select top {nRecordsPerRequest} NR 
from KONTEN 
where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and NR > ?
order by NR ASC";
            long nBusyOffSet = nBusyNumber;
            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }
            while (retVal < 0)
            {
                OdbcDataReader r = null;
                try
                {
                    OdbcCommand cmd = new OdbcCommand(getLowestSQL, con);
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nBusyOffSet);

                    r = cmd.ExecuteReader();
                    // Within a page the i-th row is expected to be nBusyOffSet + i, and the first
                    // row greater than that reveals a gap. Example: nBusyNumber 100 with 101, 102
                    // and 105 gives 103. With only 101 and 102 it also gives 103, through the
                    // short-page rule below, and with nothing above 100 it gives 101.
                    int nControlInt = 0;
                    if (r.Read())
                    {
                        nControlInt++;
                        long sachkonto;
                        // An unparsable NR reads as 0, which is never greater than the expected
                        // number for a non-negative offset, so it counts as taken.
                        long.TryParse(r["NR"].ToString(), out sachkonto);
                        long lastRealBusyNr = nBusyOffSet + nControlInt;
                        if (sachkonto > lastRealBusyNr)
                        {
                            retVal = lastRealBusyNr;
                        }
                        if (retVal < 0)
                        {
                            while (r.Read())
                            {
                                nControlInt++;
                                long.TryParse(r["NR"].ToString(), out sachkonto);
                                lastRealBusyNr = nBusyOffSet + nControlInt;
                                if (sachkonto > lastRealBusyNr)
                                {
                                    retVal = lastRealBusyNr;
                                    break;
                                }
                            }

                        }
                        // A short page without a gap means every number up to its last row is
                        // taken, so the next number is free. A full page without a gap held
                        // exactly nBusyOffSet+1 to nBusyOffSet+1000, so the offset moves on by
                        // 1000 and the next page is queried.
                        if (retVal < 0 && nControlInt < nRecordsPerRequest)
                        {
                            retVal = nBusyOffSet + nControlInt + 1;
                        }
                    }
                    else
                    {
                        retVal = nBusyOffSet + 1;
                    }
                }
                catch (Exception)
                {

                    break;
                }
                finally
                {
                    if (r != null && !r.IsClosed)
                    {
                        r.Close();
                    }
                }
                // Stops close to int.MaxValue, so a fully used range there yields -1 even though
                // numbers are long.
                if (nBusyOffSet > int.MaxValue - nRecordsPerRequest)
                {
                    break;
                }
                nBusyOffSet += nRecordsPerRequest;
            }
            return retVal;

        }



        /// <summary>
        /// Übergibt einem Sachkonto eine Gruppen-Id (V_ID). 
        /// </summary>
        /// <param name="skInfo">The Sachkonto</param>
        /// <param name="sIdGruppe">ID-Gruppe which will be set in KONTEN, i.e. in Sachkonto</param>
        /// <param name="con">Connection to the database.</param>
        /// <returns>Liefert ein BoolResult einer Fehlernachricht und der Status der Operation</returns>
        public static BoolResult SetV_ID(SachKontoInfo skInfo, string sIdGruppe, OdbcConnection con)
        {
            // Null arguments throw instead of returning an error, and a null or blank sIdGruppe
            // writes DB NULL. Result is true once the statement has run, even if no row matched
            // the key.
            BoolResult retVal = new BoolResult();
            if (skInfo == null)
            {
                throw new NullReferenceException("Der Parameter SachKontoInfo is null");
            }
            if (con == null)
            {
                throw new NullReferenceException("Der Parameter con is null");
            }
            try
            {
                using (OdbcCommand cmd = new OdbcCommand("update KONTEN set V_ID = ? where  MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and NR = ?", con))
                {
                    if (!string.IsNullOrWhiteSpace(sIdGruppe))
                    {
                        cmd.Parameters.AddWithValue("", sIdGruppe);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    cmd.Parameters.AddWithValue("", skInfo.MANDNR);
                    cmd.Parameters.AddWithValue("", skInfo.KANZLEI);
                    cmd.Parameters.AddWithValue("", skInfo.FIBU);
                    cmd.Parameters.AddWithValue("", skInfo.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", skInfo.NR);
                    cmd.ExecuteNonQuery();
                }
                retVal.Result = true;
            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(ex.Message);
            }
            return retVal;
        }


        /// <summary>
        /// Checks whether the five values form a row of SYS_MAND_KASSE. The table is read once
        /// through a new connection from sConnString and kept in s_hsKassen, and later calls only
        /// consult that cache and do not use sConnString.
        /// </summary>
        public static BoolResult IsKassenNummer(long nlKassenNr2Check, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sConnString)
        {
            BoolResult retVal = new BoolResult() { Result = false };

            try
            {
                HashSet<SysMandKasseHK> hsKassen = s_hsKassen;
                if (hsKassen == null)
                {
                    hsKassen = new HashSet<SysMandKasseHK>();

                    string sql = $"select * from SYS_MAND_KASSE";

                    using (System.Data.Odbc.OdbcConnection odbcCon = new System.Data.Odbc.OdbcConnection(sConnString))
                    {
                        if (odbcCon.State != System.Data.ConnectionState.Open)
                        {
                            odbcCon.Open();
                        }
                        using (OdbcCommand cmd = new OdbcCommand(sql, odbcCon))
                        {

                            using (System.Data.Odbc.OdbcDataReader r = cmd.ExecuteReader())
                            {

                                while (r.Read())

                                {
                                    // Every field starts at -1 and all five are set together only
                                    // when every column parses. A row with any unparsable column
                                    // keeps -1 and is skipped below, as is a row whose stored
                                    // value is -1.
                                    SysMandKasseHK tmpKasse = new SysMandKasseHK() { lKassenNr = -1, nBetriebNr = -1, nFibu = -1, nKanzNr = -1, nMandNr = -1 };
                                    long tmpDummyLong = 0;
                                    if (long.TryParse(r["KASSENNR"].ToString(), out tmpDummyLong))
                                    {
                                        int tmpDummyInt = 0;
                                        if (Int32.TryParse(r["MANDANTENNR"].ToString(), out tmpDummyInt))
                                        {

                                            int tmpKanzlei = 0;
                                            if (Int32.TryParse(r["KANZLEI"].ToString(), out tmpKanzlei))
                                            {

                                                int tmpFibu = 0;
                                                if (Int32.TryParse(r["FIBU"].ToString(), out tmpFibu))
                                                {
                                                    int tmpBetriebNr = 0;
                                                    if (int.TryParse(r["BETRIEBNR"].ToString(), out tmpBetriebNr))
                                                    {
                                                        tmpKasse.nFibu = tmpFibu;
                                                        tmpKasse.nBetriebNr = tmpBetriebNr;
                                                        tmpKasse.nKanzNr = tmpKanzlei;
                                                        tmpKasse.nMandNr = tmpDummyInt;
                                                        tmpKasse.lKassenNr = tmpDummyLong;
                                                    }

                                                }
                                            }

                                        }
                                    }
                                    if (tmpKasse.lKassenNr != -1 && tmpKasse.nBetriebNr != -1 && tmpKasse.nFibu != -1 && tmpKasse.nKanzNr != -1 && tmpKasse.nMandNr != -1)
                                    {
                                        if (!hsKassen.Contains(tmpKasse))
                                        {
                                            hsKassen.Add(tmpKasse);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The cache is published only after the whole table was read, so a failed load
                    // never leaves a partial set.
                    s_hsKassen = hsKassen;
                }
                // The lookup key is built from the arguments, so nKanzlei must land in nKanzNr
                // exactly as KANZLEI did during loading.
                retVal.Result = hsKassen.Contains(new SysMandKasseHK()
                {
                    lKassenNr = nlKassenNr2Check,
                    nMandNr = nMandNr,
                    nKanzNr = nKanzlei,
                    nFibu = nFibu,
                    nBetriebNr = nBetriebNr
                });
            }
            catch (Exception ex)
            {
                // Clears the cache so the next call reloads the table. Result stays false and
                // Error holds the exception.
                s_hsKassen = null;
                retVal.Error = new CManageError("Die Kassennummer konnte nicht bestimmt werden.", ex);
            }

            return retVal;
        }

        #endregion
    }
}
