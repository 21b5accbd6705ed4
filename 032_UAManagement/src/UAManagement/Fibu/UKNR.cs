/*
 * Creates, reads, updates and deletes Unterkonto rows in the SYS_UKNR table, each keyed by MANDNR,
 * KANZLEI, BETRIEBNR, FIBU, SK_NR and UKNR. Every public method first ensures the caller's ODBC
 * connection is open, and most then confirm that the parent Sachkonto exists in KONTEN before
 * touching SYS_UKNR. Exists serves both callers and the internal duplicate and presence checks.
 * Results come back as UKNRInfo, UKNRInfos or BoolResult objects that carry either data or a
 * CManageError. The connection is never closed here and stays with the caller.
 */
namespace UAManagement.Fibu
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;
    using UAManagement.Helpers;

    /// <summary>
    /// Stateless static methods that all share the connection passed in by the caller; nothing is
    /// cached between calls.
    /// </summary>
    public class UKNR
    {
        #region private Methods
        /// <summary>
        /// Opens the connection only when its State is not Open, and swallows any exception from
        /// Open so callers see a plain false and report their own message.
        /// </summary>
        private static bool CheckConnection(OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up the Sachkonto in KONTEN; Result is set to false with an error only when no row
        /// matches. Query exceptions are not caught here and reach the public caller.
        /// </summary>
        private static BoolResult SachKontoExist(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, OdbcConnection con)
        {
            BoolResult res = new BoolResult(true);

            OdbcCommand command = new OdbcCommand("", con);
            // ODBC binds the ? placeholders by position and ignores the empty parameter names, so
            // the AddWithValue calls must follow this column order, FIBU before BETRIEBNR, which
            // differs from the order used for SYS_UKNR.
            command.CommandText = "select NR from KONTEN where MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? and NR=?";

            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nFibu);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.Parameters.AddWithValue("", nSK_NR);

            // Only the presence of a first row matters; the reader is disposed as soon as that is
            // known.
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    res.Result = false;
                    res.Error = new CManageError("Das angegebene Sachkonto existiert nicht.");
                    return res;
                }
            }
            return res;
        }

        #endregion private Methods
        /// <summary>
        /// Checks run in a fixed order: the connection opens, the Sachkonto exists, and the
        /// Unterkonto key is still free. Only then is the row inserted. On any failure the returned
        /// info has only Error set and its key fields keep their defaults, for example UKNR stays
        /// -1.
        /// </summary>
        public static UKNRInfo Create(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, int nUKNR, string sBezeichnung, OdbcConnection con)
        {
            UKNRInfo info = new UKNRInfo();

            if (!CheckConnection(con))
            {
                info.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return info;
            }

            //Sachkonto Existiert

            if (!SachKontoExist(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, con).Result)
            {
                info.Error = new CManageError("Das angegebene Sachkonto existiert nicht.");
                return info;
            }

            // Exists reports Result true only when a matching row was read, so this rejects an
            // exact key duplicate before the insert is attempted.
            if (Exists(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, nUKNR, con).Result)
            {
                info.Error = new CManageError("Das angegebene Unterkonto existiert bereits.");
                return info;
            }

            // The text passed through TruncateString with limit 255 is both stored and returned in
            // info.BEZEICHNUNG, so the caller sees the value that was written.
            sBezeichnung = CHelpFunctions.TruncateString(sBezeichnung, 255);



            // jetzt kann der Datensatz angelegt werden

            try
            {
                OdbcCommand command = new OdbcCommand("", con);
                command.CommandText = "insert into  SYS_UKNR (MANDNR, KANZLEI, BETRIEBNR, FIBU, SK_NR, UKNR, BEZEICHNUNG) values (?,?,?,?,?,?,?)";
                command.Parameters.AddWithValue("", nMandNr);
                command.Parameters.AddWithValue("", nKanzlei);
                command.Parameters.AddWithValue("", nBetriebNr);
                command.Parameters.AddWithValue("", nFibu);
                command.Parameters.AddWithValue("", nSK_NR);
                command.Parameters.AddWithValue("", nUKNR);
                command.Parameters.AddWithValue("", sBezeichnung);
                int nRes = command.ExecuteNonQuery();
                // An insert that reports zero affected rows is treated as a failure, just like an
                // exception.
                if (nRes == 0)
                {
                    info.Error = new CManageError("Fehler beim Hinzufügen des Unterkonto's.");
                    return info;
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is appended to the
                // user-facing message.
                info.Error = new CManageError("Fehler beim Hinzufügen des Unterkonto's.\n" + ex.ToString());
                return info;
            }
            // Key fields are filled only after a successful insert, so an info with an Error never
            // carries a usable key.
            info.BETRIEBNR = nBetriebNr;
            info.BEZEICHNUNG = sBezeichnung;
            info.FIBU = nFibu;
            info.KANZLEI = nKanzlei;
            info.MANDNR = nMandNr;
            info.SK_NR = nSK_NR;
            info.UKNR = nUKNR;
            return info;
        }

        /// <summary>
        /// Löscht alle Unterkonten die einem Sachkonto zugeordnet sind.
        /// </summary>
        public static BoolResult DeleteBySachkonto(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, OdbcConnection con)
        {
            BoolResult res = new BoolResult();

            if (!CheckConnection(con))
            {
                res.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return res;
            }

            //Sachkonto Existiert

            if (!SachKontoExist(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, con).Result)
            {
                res.Error = new CManageError("Das angegebene Sachkonto existiert nicht.");
                return res;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "delete from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=? ";
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.Parameters.AddWithValue("", nFibu);
            command.Parameters.AddWithValue("", nSK_NR);
            // Only this execution runs outside any try block, so database exceptions here
            // propagate to the caller. When the Sachkonto has no Unterkonten, zero rows are
            // deleted and the method returns Result unset with an error.
            int nRes = command.ExecuteNonQuery();
            if (nRes == 0)
            {
                res.Error = new CManageError("Fehler beim Löschen der Unterkonten.");
                return res;
            }
            res.Result = true;
            return res;
        }

        /// <summary>
        /// Löscht alle Datensätze die dem Mandanten zugeordnet sind.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, int nFibu, OdbcConnection con)
        {
            // Unlike the other deletes, this one neither filters by BETRIEBNR nor checks a
            // Sachkonto. It removes the rows for every Betrieb of the given MANDNR, KANZLEI and
            // FIBU.
            BoolResult ret = new BoolResult(true);

            if (!CheckConnection(con))
            {
                ret.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return ret;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "delete from SYS_UKNR where MANDNR=? and KANZLEI=?  and FIBU=? ";
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nFibu);
            try
            {
                // The affected row count is ignored, so deleting nothing still returns Result
                // true; only an exception turns the result to false.
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ret.Result = false;
                ret.Error = new CManageError("Fehler beim Löschen der Mandantenbezogenen Unterkonten.\nDetails: " + ex.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Deleting an Unterkonto that is already absent counts as success. An error is returned
        /// only when the connection cannot be opened, the Sachkonto is missing, or the final delete
        /// affects no row.
        /// </summary>
        public static BoolResult Delete(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, long nUKNR, OdbcConnection con)
        {
            BoolResult res = new BoolResult();

            if (!CheckConnection(con))
            {
                res.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return res;
            }

            //Sachkonto Existiert

            if (!SachKontoExist(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, con).Result)
            {
                res.Error = new CManageError("Das angegebene Sachkonto existiert nicht.");
                return res;
            }

            // The caller reads only Result, so any Result false from Exists, including one caused
            // by a query error, takes this early success path.
            if (!Exists(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, nUKNR, con).Result)
            {
                res.Result = true;
                return res;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "delete from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=? and UKNR=?";
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.Parameters.AddWithValue("", nFibu);
            command.Parameters.AddWithValue("", nSK_NR);
            command.Parameters.AddWithValue("", nUKNR);

            // This execution is not wrapped in try, so driver exceptions propagate out of Delete.
            int nRes = command.ExecuteNonQuery();
            if (nRes == 0)
            {
                res.Error = new CManageError("Fehler beim Löschen des Unterkonto's.");
                return res;
            }
            res.Result = true;
            return res;
        }

        /// <summary>
        /// Changes only the description. The six key fields of info select the row, and it must
        /// already exist, as must its Sachkonto.
        /// </summary>
        public static BoolResult Update(UKNRInfo info, OdbcConnection con)
        {
            BoolResult res = new BoolResult();

            if (!CheckConnection(con))
            {
                res.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return res;
            }

            //Datensatz existiert nicht

            if (!Exists(info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.FIBU, info.SK_NR, info.UKNR, con).Result)
            {
                res.Error = new CManageError("Datensatz existiert nicht.");
                return res;
            }

            //Sachkonto Existiert

            if (!SachKontoExist(info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.FIBU, info.SK_NR, con).Result)
            {
                res.Error = new CManageError("Das angegebene Sachkonto existiert nicht.");
                return res;
            }

            // The truncated text is written back into the caller's info object before the update,
            // so the caller's instance is changed even if the update then fails.
            info.BEZEICHNUNG = CHelpFunctions.TruncateString(info.BEZEICHNUNG, 255);

            OdbcCommand command = new OdbcCommand("", con);
            // BEZEICHNUNG is the first placeholder here, so it is added before the key parameters
            // to keep the positional binding aligned.
            command.CommandText = "update SYS_UKNR set  BEZEICHNUNG=? where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=? and UKNR=?";
            command.Parameters.AddWithValue("", info.BEZEICHNUNG);
            command.Parameters.AddWithValue("", info.MANDNR);
            command.Parameters.AddWithValue("", info.KANZLEI);
            command.Parameters.AddWithValue("", info.BETRIEBNR);
            command.Parameters.AddWithValue("", info.FIBU);
            command.Parameters.AddWithValue("", info.SK_NR);
            command.Parameters.AddWithValue("", info.UKNR);

            int nRes = command.ExecuteNonQuery();
            if (nRes == 0)
            {
                res.Error = new CManageError("Fehler beim Hinzufügen des Unterkonto's.");
                return res;
            }
            res.Result = true;
            return res;
        }

        /// <summary>
        /// Returns all Unterkonten of one Sachkonto. A missing Sachkonto yields a fresh UKNRInfos
        /// with both Result and Error left null, while an existing Sachkonto without rows yields an
        /// empty array.
        /// </summary>
        public static UKNRInfos GetBySachkonto(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, OdbcConnection con)
        {
            List<UKNRInfo> res = new List<UKNRInfo>();
            UKNRInfos ret = new UKNRInfos();

            if (!CheckConnection(con))
            {
                ret.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return ret;
            }

            // Sachkontoexistiert nicht
            if (!SachKontoExist(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, con).Result)
            {
                // Wenn der Sachkonto nicht existiert ist das kein Fehler, es wird einfach ein leeres Ergebniss zurück gegegebn.
                return new UKNRInfos();
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "select * from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=?";
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.Parameters.AddWithValue("", nFibu);
            command.Parameters.AddWithValue("", nSK_NR);

            try
            {
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The direct unboxing casts need the driver to return these columns as
                        // exactly Int32 or Int64. Any other type throws InvalidCastException,
                        // which is caught below and reported as a query error.
                        res.Add(new UKNRInfo() { BETRIEBNR = (int)reader["BETRIEBNR"], BEZEICHNUNG = (reader["BEZEICHNUNG"].ToString()), FIBU = (int)reader["FIBU"], KANZLEI = (int)reader["KANZLEI"], MANDNR = (int)reader["MANDNR"], SK_NR = (long)reader["SK_NR"], UKNR = (int)reader["UKNR"] });
                    }
                    // Result is assigned only after the whole reader has been consumed, so a
                    // failure partway through leaves Result null and sets Error.
                    ret.Result = res.ToArray();
                }
            }
            catch (Exception ex)
            {
                ret.Error = new CManageError("Fehler bei der Abfrage der Datensätze.\n" + ex.ToString());
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Has three ways to signal trouble: a connection failure returns an info with Error set, a
        /// missing Sachkonto or Unterkonto returns null, and a query error returns an info with
        /// Error set.
        /// </summary>
        public static UKNRInfo GetById(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, long nUKNR, OdbcConnection con)
        {
            UKNRInfo res = new UKNRInfo();

            if (!CheckConnection(con))
            {
                res.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return res;
            }

            // Sachkontoexistiert nicht
            if (!SachKontoExist(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, con).Result)
            {
                // Callers therefore must test for null as well as for Error.
                return null;
            }

            if (!Exists(nMandNr, nKanzlei, nBetriebNr, nFibu, nSK_NR, nUKNR, con).Result)
            {
                return null;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "select * from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=? and UKNR=?";
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.Parameters.AddWithValue("", nFibu);
            command.Parameters.AddWithValue("", nSK_NR);
            command.Parameters.AddWithValue("", nUKNR);

            try
            {
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    // The full key matches at most one row in normal data; if more matched, the
                    // loop would keep the last one read.
                    while (reader.Read())
                    {
                        res = new UKNRInfo()
                        {
                            BETRIEBNR = (int)reader["BETRIEBNR"],
                            BEZEICHNUNG = (reader["BEZEICHNUNG"].ToString()),
                            FIBU = (int)reader["FIBU"],
                            KANZLEI = (int)reader["KANZLEI"],
                            MANDNR = (int)reader["MANDNR"],
                            SK_NR = (long)reader["SK_NR"],
                            UKNR = (int)reader["UKNR"]
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                res.Error = new CManageError("Fehler bei der Abfrage der Datensätze.\n" + ex.ToString());
                return res;
            }
            return res;
        }

        /// <summary>
        /// Result is true only when a row with the full six-part key is read. It is false when no
        /// row exists, when the connection cannot be opened, or when the query throws; the last two
        /// cases also set Error.
        /// </summary>
        public static BoolResult Exists(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long nSK_NR, long nUKNR, OdbcConnection con)
        {
            BoolResult res = new BoolResult();

            if (!CheckConnection(con))
            {
                res.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return res;
            }

            try
            {
                OdbcCommand command = new OdbcCommand("", con);
                command.CommandText = "select SK_NR from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=? and UKNR=?";
                command.Parameters.AddWithValue("", nMandNr);
                command.Parameters.AddWithValue("", nKanzlei);
                command.Parameters.AddWithValue("", nBetriebNr);
                command.Parameters.AddWithValue("", nFibu);
                command.Parameters.AddWithValue("", nSK_NR);
                command.Parameters.AddWithValue("", nUKNR);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        res.Result = true;
                        return res;
                    }
                }
            }
            catch (Exception ex)
            {
                res.Error = new CManageError("Fehler beim Abfragen des Datensatzes.\n" + ex.ToString());
                return res;
            }
            // Reached only when the reader returned no row, because a found row returns inside the
            // using block.
            res.Result = false;

            return res;
        }
    }

    /// <summary>
    /// Wraps a list result. Result is null until a query succeeds, and Error is set on failure.
    /// </summary>
    public class UKNRInfos : IManageInfo
    {
        public UKNRInfo[] Result { get; set; }

        public CManageError Error { get; set; }
    }

    public class UKNRInfo : IManageInfo
    {
        /// <summary>
        /// -1 marks a UKNR that was never assigned. IsNullOrEmpty relies on this, since a plain 0
        /// could be a real Unterkonto number.
        /// </summary>
        int _nUKNR = -1;

        public int MANDNR
        {
            get;
            set;
        }

        public int KANZLEI
        {
            get;
            set;
        }

        public int BETRIEBNR
        {
            get;
            set;
        }

        public int FIBU
        {
            get;
            set;
        }

        public long SK_NR
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as int, while Delete, GetById and Exists take the number as long. The values read
        /// from the database are cast to int.
        /// </summary>
        public int UKNR
        {
            get
            {
                return this._nUKNR;
            }
            set
            {
                this._nUKNR = value;
            }
        }

        public string BEZEICHNUNG
        {
            get;
            set;
        }

        public CManageError Error
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true for null or for an instance whose BETRIEBNR, KANZLEI, MANDNR and SK_NR are
        /// 0, whose BEZEICHNUNG is blank and whose UKNR is still -1. FIBU and Error are ignored, so
        /// a new UKNRInfo() counts as empty, while one with UKNR 0 does not.
        /// </summary>
        public static bool IsNullOrEmpty(UKNRInfo info)
        {
            if (info == null)
            {
                return true;
            }
            if (info.BETRIEBNR == 0 && string.IsNullOrWhiteSpace(info.BEZEICHNUNG) && info.KANZLEI == 0 && info.MANDNR == 0 && info.SK_NR == 0 && info.UKNR == -1)
            {
                return true;
            }
            return false;
        }
    }
}
