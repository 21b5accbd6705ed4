/*
 * Reads and writes the SYS_MAND_KASSE table, which links a client number, together with firm,
 * bookkeeping and business-unit numbers, to a cash account number. Create builds a new link in
 * memory from a ledger account. Write stores it by deleting any row with the same ID and inserting
 * it again. The readers join each link to KONTEN to pick up the account description. Every method
 * opens the OdbcConnection it is given when it is not open, and none closes it, so the caller owns
 * its lifetime; failures inside the try blocks come back as return values or an Error object
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Helpers;
using Dralalio.Context;

namespace UAManagement.Fibu
{
    public static class SysMandKasse
    {
        /// <summary>
        /// Nothing is written to the database here; to store the link, pass the result to Write.
        /// The ID is a fresh GUID in "N" format, which is 32 hex digits without hyphens. A null
        /// account description becomes an empty string. If SachKonto is null, the exception is
        /// caught and the returned item holds the new ID and an Error.
        /// </summary>
        public static SysMandKasseInfo Create(Int32 MandantenNr, SachKontoInfo SachKonto, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            SysMandKasseInfo _Item = new SysMandKasseInfo();

            try
            {
                _Item.ID = Guid.NewGuid().ToString("N");
                _Item.KASSENNR = SachKonto.NR;
                _Item.MANDANTENNR = MandantenNr;
                _Item.KANZLEI = SachKonto.KANZLEI;
                _Item.FIBU = SachKonto.FIBU;
                _Item.BETRIEBNR = SachKonto.BETRIEBNR;
                _Item.BESCHREIBUNG = SachKonto.BEZEICHNUNG ?? "";

                return _Item;

            }
            catch (Exception x)
            {
                _Item.Error = new CManageError("Fehler beim Erzeugen des Datensatzes! " + x.Message.ToString());
                return _Item;
            }


        }

        /// <summary>
        /// Looks for the cash account number among the links of the same client, firm, bookkeeping
        /// and business unit. The ID is not compared, so a link with another ID but the same
        /// account counts as existing. Because GetAllByMandant reads through an inner join, a link
        /// whose account is missing from KONTEN is not found. Any failure returns false.
        /// </summary>
        public static bool CheckExistance(SysMandKasseInfo MandKassenInfo, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            Boolean _Result = false;

            try
            {
                var _KassenListe = GetAllByMandant(MandKassenInfo.MANDANTENNR, MandKassenInfo.KANZLEI, MandKassenInfo.FIBU, MandKassenInfo.BETRIEBNR, odbcCon);

                foreach (var item in _KassenListe)
                {
                    if (item.KASSENNR == MandKassenInfo.KASSENNR)
                    {
                        _Result = true;
                    }
                }

                return _Result;
            }
            catch (Exception)
            {
                return _Result;
            }
        }

        /// <summary>
        /// Only links with a matching KONTEN entry are returned. The numbers passed in are copied
        /// onto each item rather than read back from the row. If reading fails, the array holds the
        /// rows read so far plus one item whose only content is an Error, so callers must check
        /// Error on the items.
        /// </summary>
        public static SysMandKasseInfo[] GetAllByMandant(int MandantenNr, int Kanzlei, int Fibu, int BetriebNr, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            List<SysMandKasseInfo> _KassenListe = new List<SysMandKasseInfo>();

            OdbcCommand odbcCmd = new OdbcCommand("SELECT SMK.ID AS ID, SMK.KASSENNR AS KASSENNR, K.BESCHREIBUNG AS DESCR "
                                                + "FROM SYS_MAND_KASSE AS SMK "
                                                + "INNER JOIN KONTEN AS K ON SMK.KASSENNR = K.NR AND SMK.MANDANTENNR = K.MANDNR "
                                                + "AND SMK.FIBU = K.FIBU AND SMK.KANZLEI = K.KANZLEI AND SMK.BETRIEBNR = K.BETRIEBNR "
                                                + "WHERE SMK.MANDANTENNR = ? AND SMK.FIBU = ? AND SMK.KANZLEI = ? AND SMK.BETRIEBNR = ?", odbcCon);
            // ODBC binds parameters by position to the question marks, so they are added in
            // WHERE-clause order: Mandant, Fibu, Kanzlei, BetriebNr. This differs from the order
            // of the method arguments, and reordering these lines would silently swap the filters.
            odbcCmd.Parameters.AddWithValue("", MandantenNr);
            odbcCmd.Parameters.AddWithValue("", Fibu);
            odbcCmd.Parameters.AddWithValue("", Kanzlei);
            odbcCmd.Parameters.AddWithValue("", BetriebNr);
            try
            {
                using (OdbcDataReader odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        // Unboxing KASSENNR to long works only if the driver returns it as a
                        // 64-bit integer. Any other type throws and lands in the catch below.
                        _KassenListe.Add(new SysMandKasseInfo()
                        {
                            ID = odbcReader["ID"].ToString(),
                            MANDANTENNR = MandantenNr,
                            KANZLEI = Kanzlei,
                            FIBU = Fibu,
                            BETRIEBNR = BetriebNr,
                            KASSENNR = (long)odbcReader["KASSENNR"],
                            BESCHREIBUNG = odbcReader["DESCR"] == DBNull.Value ? "" : odbcReader["DESCR"].ToString()
                        });
                    }
                }

                return _KassenListe.ToArray();

            }
            catch (Exception)
            {
                _KassenListe.Add(new SysMandKasseInfo()
                {
                    Error = new CManageError("Datensatz konnte nicht gelesen werden!")
                });

                return _KassenListe.ToArray();
            }


        }

        /// <summary>
        /// The join matches the account on client, firm, bookkeeping and business unit as well as
        /// the account number. When nothing matches, an empty object with a null ID is returned.
        /// </summary>
        public static SysMandKasseInfo GetByID(string ID, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            SysMandKasseInfo _Item = new SysMandKasseInfo();

            OdbcCommand odbcCmd = new OdbcCommand("SELECT SMK.ID AS ID, SMK.KASSENNR AS KASSENNR, K.BESCHREIBUNG AS DESCR, SMK.MANDANTENNR AS MANDNR "
                                                + "FROM SYS_MAND_KASSE AS SMK "
                                                + "INNER JOIN KONTEN AS K ON SMK.KASSENNR = K.NR AND SMK.MANDANTENNR = K.MANDNR "
                                                + "AND SMK.FIBU = K.FIBU AND SMK.KANZLEI = K.KANZLEI AND SMK.BETRIEBNR = K.BETRIEBNR "
                                                + "WHERE SMK.ID = ?", odbcCon);
            odbcCmd.Parameters.AddWithValue("", ID);

            try
            {
                using (OdbcDataReader odbcReader = odbcCmd.ExecuteReader())
                {
                    // If several rows share the ID, each one overwrites the same item, so the last
                    // row read wins.
                    while (odbcReader.Read())
                    {
                        var _MandKasseItem = _Item;

                        _MandKasseItem.ID = odbcReader["ID"].ToString();
                        // KANZLEI, FIBU and BETRIEBNR are not read here and stay 0 on the returned
                        // item. MANDNR must come back as a 32-bit integer for this unboxing cast.
                        _MandKasseItem.MANDANTENNR = (Int32)odbcReader["MANDNR"];
                        _MandKasseItem.KASSENNR = (long)odbcReader["KASSENNR"];
                        _MandKasseItem.BESCHREIBUNG = odbcReader["DESCR"] == DBNull.Value ? "" : odbcReader["DESCR"].ToString();
                    }
                }

                return _Item;
            }
            catch (Exception)
            {
                // The error item can still hold fields set from a row read before the failure.
                var _MandKasseItem = _Item;
                _MandKasseItem.Error = new CManageError("Datensatz konnte nicht gelesen werden!");

                return _Item;
            }

        }

        /// <summary>
        /// Upsert by ID: the old row is deleted, then the new row inserted. The two steps run
        /// in one transaction, so a failed insert keeps the old row. Returns false on any
        /// error.
        /// </summary>
        public static bool Write(SysMandKasseInfo MandKassenInfo, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcTransaction odbcTrans = null;
            try
            {
                odbcTrans = odbcCon.BeginTransaction();
                // The delete matches only the ID, so a row is replaced even when its client or
                // account numbers change. When no old row exists, the delete affects nothing and
                // the insert acts as a plain add.
                OdbcCommand odbcDelCmd = new OdbcCommand("DELETE FROM SYS_MAND_KASSE WHERE ID = ?", odbcCon, odbcTrans);
                odbcDelCmd.Parameters.AddWithValue("", MandKassenInfo.ID);

                odbcDelCmd.ExecuteNonQuery();

                OdbcCommand odbcCmd = new OdbcCommand("INSERT INTO SYS_MAND_KASSE(ID, MANDANTENNR, KANZLEI, FIBU, BETRIEBNR, KASSENNR) VALUES (?,?,?,?,?,?)", odbcCon, odbcTrans);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.ID);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.MANDANTENNR);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.KANZLEI);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.FIBU);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.BETRIEBNR);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.KASSENNR);

                odbcCmd.ExecuteNonQuery();

                odbcTrans.Commit();

                return true;
            }
            catch (Exception)
            {
                if (odbcTrans != null)
                {
                    // A failed rollback is ignored so that the method still returns false instead
                    // of throwing.
                    try
                    {
                        odbcTrans.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// Removes every cash link of the client within the given firm and bookkeeping, across all
        /// business units, since BETRIEBNR is not in the WHERE clause. The FIBU value is bound as
        /// its integer value. Unlike the other methods, it returns a BoolResult whose message
        /// includes the full exception text.
        /// </summary>
        public static BoolResult Delete(int nMandNr, Int32 nKanzlei, FIBU fibu, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                var delCmd = new OdbcCommand("DELETE FROM SYS_MAND_KASSE where MANDANTENNR=? and KANZLEI=? and FIBU=?", con);
                delCmd.Parameters.AddWithValue("", nMandNr);
                delCmd.Parameters.AddWithValue("", nKanzlei);
                delCmd.Parameters.AddWithValue("", (int)fibu);
                delCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der Kasseneinträge des Mandanten.\nDetails: " + ex.ToString());
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// ID, client number and account number must all match. The affected row count is ignored,
        /// so a call that matches no row still returns true.
        /// </summary>
        public static bool Delete(SysMandKasseInfo MandKassenInfo, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                OdbcCommand odbcCmd = new OdbcCommand("DELETE FROM SYS_MAND_KASSE WHERE ID = ? AND MANDANTENNR = ? AND KASSENNR = ?", odbcCon);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.ID);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.MANDANTENNR);
                odbcCmd.Parameters.AddWithValue("", MandKassenInfo.KASSENNR);

                odbcCmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }

    /// <summary>
    /// Holds one row of SYS_MAND_KASSE plus the account description from KONTEN; Write does not
    /// store the description. In this file, Error is set only in the catch blocks, when building or
    /// reading a record failed.
    /// </summary>
    public class SysMandKasseInfo : IManageInfo
    {
        public string ID { get; set; }
        public int MANDANTENNR { get; set; }
        public int KANZLEI { get; set; }
        public int BETRIEBNR { get; set; }
        public int FIBU { get; set; }
        public long KASSENNR { get; set; }
        public string BESCHREIBUNG { get; set; }
        public CManageError Error { get; set; }
    }
}
