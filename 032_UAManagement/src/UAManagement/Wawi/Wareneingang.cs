/*
 * Loads, saves and deletes rows of the SYS_WARENEINGANG table and of its archive table
 * SYS_WARENEINGANG_ARC over a caller-supplied ODBC connection. Rows travel as WareneingangInfo
 * objects. Both load methods build one object per row from ID and LIEF_HEFT_ID, then pass the
 * reader to SetWareneingangInfoBasePropsFromReader for the other columns. Both save methods turn
 * an object into an insert-or-replace: a delete by ID and a 38-column insert run in one
 * transaction. Null or empty strings are written as "", and dates at or before 1900-01-01 are
 * written as 1900-01-01. The connection is opened when needed and never closed here.
 */
using System;
using System.Collections.Generic;
using UAManagement.Helpers;
using System.Data.Odbc;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using UAManagement.Email;
using Dralalio.Context;

namespace UAManagement.Wawi
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own. Every call works on the
    /// OdbcConnection passed in, which stays owned by the caller and is left open after each call.
    /// </summary>
    public class Wareneingang
    {

        /// <summary>
        /// Returns every active row whose LIEF_HEFT_ID equals sHeftID, ordered by EINLESE_DATUM.
        /// Database or conversion errors are not caught here, so they reach the caller as
        /// exceptions.
        /// </summary>
        public static WareneingangInfo[] GetAllByHeftID(string sHeftID, System.Data.Odbc.OdbcConnection odbcCon)
        {
            List<WareneingangInfo> items = new List<WareneingangInfo>();

            // Opens a closed connection and leaves it open, so the caller must close it.
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            // ODBC parameters bind by the position of each "?" and not by name, so the empty
            // parameter name is enough.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_WARENEINGANG WHERE LIEF_HEFT_ID = ? order by EINLESE_DATUM", odbcCon);
            cmd.Parameters.AddWithValue("", sHeftID);

            // The using block disposes the reader even when a row conversion throws partway
            // through the loop.
            using (OdbcDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    WareneingangInfo toAdd = new WareneingangInfo();
                    // Only these two columns are read here. The shared helper called next fills
                    // every other field, and it is also used by LoadFromArc.
                    toAdd.WK_ID = r["ID"].ToString();
                    toAdd.LIEF_HEFT_ID = r["LIEF_HEFT_ID"].ToString();
                    SetWareneingangInfoBasePropsFromReader(r, toAdd);
                    items.Add(toAdd);
                }
            }

            // If no row matches, the result is an empty array and not null.
            return items.ToArray();
        }

        /// <summary>
        /// Deletes every archived row that matches all three of mandant number, KANZLEI and the
        /// FIBU value. Matching no rows still counts as success; only an exception from the delete
        /// produces a false result.
        /// </summary>
        public static BoolResult DeleteByMandantFromArc(int nMandNr, int nKanzlei, Dralalio.Context.FIBU fibu ,OdbcConnection con)
        {

          // This call sits outside the try block, so a failure to open the connection reaches the
          // caller as an exception and not as a BoolResult.
          CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_WARENEINGANG_ARC where MANDNR=? and KANZLEI=? and FIBU=?", con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                // The enum is bound as its integer value. Positional binding means these three
                // AddWithValue calls must stay in the order MANDNR, KANZLEI, FIBU.
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The message holds the full exception text, stack trace included, after a German
                // heading and a line break.
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Wareneingänge.\nDetails: " + ex.ToString());
            }


            return new BoolResult(true, null);
        }


        /// <summary>
        /// Removes every active row whose LIEF_HEFT_ID equals docUID and reports failure through
        /// the returned BoolResult. Deleting zero rows is still a success.
        /// </summary>
        public static BoolResult DeleteByDocUID(string docUID, OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
            }

            // The result starts as success and is only switched to false inside the catch block.
            BoolResult bSave = new BoolResult(true, string.Empty);

            try
            {
                // The docUID argument is compared with the LIEF_HEFT_ID column, so all rows
                // carrying that value are removed in a single statement.
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_WARENEINGANG WHERE LIEF_HEFT_ID=?", conn);
                cmd.Parameters.AddWithValue("LIEF_HEFT_ID", docUID);

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bSave.Result = false;
                // The exception text is kept in Error so the caller can show or log it.
                bSave.Error = new CManageError(ex.ToString());
            }

            return bSave;
        }

        /// <summary>
        /// Writes one object to the active table as insert-or-replace by WK_ID. The row's
        /// LIEF_HEFT_ID comes from the object's own field. On any failure the returned BoolResult
        /// has Result false, and the transaction is rolled back.
        /// </summary>
        public static BoolResult Save(UAManagement.Wawi.WareneingangInfo wareneingangInfo, string sHEFT_ID, OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
            }

            BoolResult bSave = new BoolResult();
            bSave.Result = true;
            // Stays null until BeginTransaction succeeds. The catch block relies on this to decide
            // whether there is anything to roll back.
            OdbcTransaction trans = null;

            try
            {
                trans = conn.BeginTransaction();
                // Deleting the row with the same id first makes Save act as an insert-or-replace;
                // the delete and insert run in one transaction, so a failed insert keeps the
                // old row.
                OdbcCommand cmdDel = new OdbcCommand("DELETE FROM SYS_WARENEINGANG WHERE ID=?", conn, trans);
                // A WK_ID with no existing row simply deletes nothing, and the insert then acts as
                // a plain insert.
                cmdDel.Parameters.AddWithValue("ID", wareneingangInfo.WK_ID);
                
                cmdDel.ExecuteNonQuery();

                // The "?" markers bind by position. The AddWithValue calls below must therefore
                // follow this column list exactly; the names passed to them only serve as labels.
                OdbcCommand cmd = new OdbcCommand(
@"INSERT INTO SYS_WARENEINGANG (ID,
                                                           ID_CSV2ORDER,
                                                           EINLESE_DATUM,
                                                           EINLESER,
                                                           QUELLE,
                                                           INT_ARTIKEL_NR,
                                                           INT_ARTIKEL_BEZ,
                                                           MENGE,
                                                           MENGE_ART,
                                                           NETTO_PREIS,
                                                           BRUTTO_PREIS,
                                                           MWST,
                                                           EAN,
                                                           PZN,
                                                           EXT_ARTIKEL_NR,
                                                           EXT_ARTIKEL_BEZ,
                                                           IDENT1,
                                                           IDENT2,
                                                           IDENT3,
                                                           IDENT4,
                                                           IDENT5,
                                                           IDENT6,
                                                           IDENT7,
                                                           IDENT8,
                                                           IDENT9,
                                                           BESTELL_DATUM,
                                                           BESTELLER,
                                                           ORIGIN,
                                                           LIEF_HEFT_ID,
                                                           PARENT_UID,
                                                           INT_LIEFERANT,
                                                           EXT_LIEFERANT,
                                                           MANDNR,
                                                           KANZLEI,
                                                           BETRIEBNR,
                                                           FIBU,
                                                           WE_DATUM,
                                                           WE_SCHEIN_NR
) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", conn);


                // With ODBC, every command on a connection that has a pending transaction must be
                // enlisted in it, or ExecuteNonQuery throws InvalidOperationException.
                cmd.Transaction = trans;
                cmd.Parameters.AddWithValue("ID", wareneingangInfo.WK_ID);
                // Null and "" both become "", so these text columns receive an empty string
                // instead of a database null. The same pattern repeats for each string field
                // below.
                cmd.Parameters.AddWithValue("ID_CSV2ORDER", string.IsNullOrEmpty(wareneingangInfo.ID_CSV2ORDER) ? "" : wareneingangInfo.ID_CSV2ORDER);
                // Dates at or before 1900-01-01 are replaced by that date. For example,
                // DateTime.MinValue (0001-01-01) is written as 1900-01-01 00:00, while 2023-05-04
                // passes through unchanged.
                if (wareneingangInfo.EINLESE_DATUM <= new DateTime(1900, 01, 01, 0, 0, 0))
                {
                    cmd.Parameters.AddWithValue("EINLESE_DATUM", new DateTime(1900, 01, 01, 0, 0, 0));
                }
                else
                {
                    cmd.Parameters.AddWithValue("EINLESE_DATUM", wareneingangInfo.EINLESE_DATUM);
                }
                cmd.Parameters.AddWithValue("EINLESER", string.IsNullOrEmpty(wareneingangInfo.EINLESER) ? "" : wareneingangInfo.EINLESER);
                cmd.Parameters.AddWithValue("QUELLE", string.IsNullOrEmpty(wareneingangInfo.QUELLE) ? "" : wareneingangInfo.QUELLE);
                cmd.Parameters.AddWithValue("INT_ARTIKEL_NR", string.IsNullOrEmpty(wareneingangInfo.INT_ARTIKEL_NR) ? "" : wareneingangInfo.INT_ARTIKEL_NR);
                cmd.Parameters.AddWithValue("INT_ARTIKEL_BEZ", string.IsNullOrEmpty(wareneingangInfo.INT_ARTIKEL_BEZ) ? "" : wareneingangInfo.INT_ARTIKEL_BEZ);
                // Numeric fields are bound as they are, with no range check or rounding applied
                // here.
                cmd.Parameters.AddWithValue("MENGE", wareneingangInfo.MENGE);
                cmd.Parameters.AddWithValue("MENGE_ART", string.IsNullOrEmpty(wareneingangInfo.MENGE_ART) ? "" : wareneingangInfo.MENGE_ART);
                cmd.Parameters.AddWithValue("NETTO_PREIS", wareneingangInfo.NETTO_PREIS);
                cmd.Parameters.AddWithValue("BRUTTO_PREIS", wareneingangInfo.BRUTTO_PREIS);
                cmd.Parameters.AddWithValue("MWST", wareneingangInfo.MWST);
                cmd.Parameters.AddWithValue("EAN", string.IsNullOrEmpty(wareneingangInfo.EAN) ? "" : wareneingangInfo.EAN);
                cmd.Parameters.AddWithValue("PZN", string.IsNullOrEmpty(wareneingangInfo.PZN) ? "" : wareneingangInfo.PZN);
                cmd.Parameters.AddWithValue("EXT_ARTIKEL_NR", string.IsNullOrEmpty(wareneingangInfo.EXT_ARTIKEL_NR) ? "" : wareneingangInfo.EXT_ARTIKEL_NR);
                cmd.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", string.IsNullOrEmpty(wareneingangInfo.EXT_ARTIKEL_BEZ) ? "" : wareneingangInfo.EXT_ARTIKEL_BEZ);
                cmd.Parameters.AddWithValue("IDENT1", string.IsNullOrEmpty(wareneingangInfo.IDENT1) ? "" : wareneingangInfo.IDENT1);
                cmd.Parameters.AddWithValue("IDENT2", string.IsNullOrEmpty(wareneingangInfo.IDENT2) ? "" : wareneingangInfo.IDENT2);
                cmd.Parameters.AddWithValue("IDENT3", string.IsNullOrEmpty(wareneingangInfo.IDENT3) ? "" : wareneingangInfo.IDENT3);
                cmd.Parameters.AddWithValue("IDENT4", string.IsNullOrEmpty(wareneingangInfo.IDENT4) ? "" : wareneingangInfo.IDENT4);
                cmd.Parameters.AddWithValue("IDENT5", string.IsNullOrEmpty(wareneingangInfo.IDENT5) ? "" : wareneingangInfo.IDENT5);
                cmd.Parameters.AddWithValue("IDENT6", string.IsNullOrEmpty(wareneingangInfo.IDENT6) ? "" : wareneingangInfo.IDENT6);
                cmd.Parameters.AddWithValue("IDENT7", string.IsNullOrEmpty(wareneingangInfo.IDENT7) ? "" : wareneingangInfo.IDENT7);
                cmd.Parameters.AddWithValue("IDENT8", string.IsNullOrEmpty(wareneingangInfo.IDENT8) ? "" : wareneingangInfo.IDENT8);
                cmd.Parameters.AddWithValue("IDENT9", string.IsNullOrEmpty(wareneingangInfo.IDENT9) ? "" : wareneingangInfo.IDENT9);
                // Applies the same 1900-01-01 floor as EINLESE_DATUM. When this column is read
                // back, a stored 1900-01-01 is returned as that date and not as an empty value.
                if (wareneingangInfo.BESTELL_DATUM <= new DateTime(1900, 01, 01, 0, 0, 0))
                {
                    cmd.Parameters.AddWithValue("BESTELL_DATUM", new DateTime(1900, 01, 01, 0, 0, 0));
                }
                else
                {
                    cmd.Parameters.AddWithValue("BESTELL_DATUM", wareneingangInfo.BESTELL_DATUM);
                }
                cmd.Parameters.AddWithValue("BESTELLER", string.IsNullOrEmpty(wareneingangInfo.BESTELLER) ? "" : wareneingangInfo.BESTELLER);
                cmd.Parameters.AddWithValue("ORIGIN", string.IsNullOrEmpty(wareneingangInfo.ORIGIN) ? "" : wareneingangInfo.ORIGIN);
                // The row's grouping id comes from the object here. SaveToArc instead takes it
                // from its sHEFT_ID argument.
                cmd.Parameters.AddWithValue("LIEF_HEFT_ID", string.IsNullOrEmpty(wareneingangInfo.LIEF_HEFT_ID) ? "" : wareneingangInfo.LIEF_HEFT_ID);
                cmd.Parameters.AddWithValue("PARENT_UID", string.IsNullOrEmpty(wareneingangInfo.PARENT_UID) ? "" : wareneingangInfo.PARENT_UID);
                cmd.Parameters.AddWithValue("INT_LIEFERANT", wareneingangInfo.INT_LIEFERANT);
                cmd.Parameters.AddWithValue("EXT_LIEFERANT", string.IsNullOrEmpty(wareneingangInfo.EXT_LIEFERANT) ? "" : wareneingangInfo.EXT_LIEFERANT);
                cmd.Parameters.AddWithValue("MANDNR", wareneingangInfo.MANDNR);
                cmd.Parameters.AddWithValue("KANZLEI", wareneingangInfo.KANZLEI);
                cmd.Parameters.AddWithValue("BETRIEBNR", wareneingangInfo.BETRIEBNR);
                cmd.Parameters.AddWithValue("FIBU", wareneingangInfo.FIBU);

                // Applies the same 1900-01-01 floor as the other two date columns.
                if (wareneingangInfo.WE_DATUM <= new DateTime(1900, 01, 01, 0, 0, 0))
                {
                    cmd.Parameters.AddWithValue("WE_DATUM", new DateTime(1900, 01, 01, 0, 0, 0));
                }
                else
                {
                    cmd.Parameters.AddWithValue("WE_DATUM", wareneingangInfo.WE_DATUM);
                }
                
                cmd.Parameters.AddWithValue("WE_SCHEIN_NR", string.IsNullOrEmpty(wareneingangInfo.WE_SCHEIN_NR) ? "" : wareneingangInfo.WE_SCHEIN_NR);
             
                
                

                // Commit runs only after both the delete and the insert succeed, so readers never
                // see the row removed without its replacement.
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
            catch
            {
                // The caught exception is discarded: Result becomes false while Error stays unset,
                // so callers only learn that the save failed.
                bSave.Result = false;
                if (trans != null)
                {
                    // Any error from Rollback is swallowed, so the method always returns instead
                    // of throwing from the catch block.
                    try { trans.Rollback(); } catch { }
                }
               
            }
            return bSave;
        }

        /// <summary>
        /// Writes one object to the archive table as insert-or-replace by WK_ID and returns true
        /// only after the commit. Any failure rolls back and returns false without passing on the
        /// exception.
        /// </summary>
        public static bool SaveToArc(UAManagement.Wawi.WareneingangInfo wareneingangInfo, string sHEFT_ID, OdbcConnection conn)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
            }


            // Stays null until BeginTransaction succeeds, so the rollback in the catch block runs
            // only for a transaction that exists.
            OdbcTransaction trans = null;
            try
            {
                trans = conn.BeginTransaction();
                // the delete and insert run in one transaction, so a failed insert keeps the
                // archived row
                OdbcCommand cmdDel = new OdbcCommand("DELETE FROM SYS_WARENEINGANG_ARC WHERE ID=?", conn, trans);
                // Only an archived row with the same WK_ID is removed. Rows in the active table
                // are not touched.
                cmdDel.Parameters.AddWithValue("ID", wareneingangInfo.WK_ID);
                cmdDel.ExecuteNonQuery();

                OdbcCommand cmd = new OdbcCommand(
@"INSERT INTO SYS_WARENEINGANG_ARC (ID,
                                                           ID_CSV2ORDER,
                                                           EINLESE_DATUM,
                                                           EINLESER,
                                                           QUELLE,
                                                           INT_ARTIKEL_NR,
                                                           INT_ARTIKEL_BEZ,
                                                           MENGE,
                                                           MENGE_ART,
                                                           NETTO_PREIS,
                                                           BRUTTO_PREIS,
                                                           MWST,
                                                           EAN,
                                                           PZN,
                                                           EXT_ARTIKEL_NR,
                                                           EXT_ARTIKEL_BEZ,
                                                           IDENT1,
                                                           IDENT2,
                                                           IDENT3,
                                                           IDENT4,
                                                           IDENT5,
                                                           IDENT6,
                                                           IDENT7,
                                                           IDENT8,
                                                           IDENT9,
                                                           BESTELL_DATUM,
                                                           BESTELLER,
                                                           ORIGIN,
                                                           LIEF_HEFT_ID,
                                                           PARENT_UID,
                                                           INT_LIEFERANT,
                                                           EXT_LIEFERANT,
                                                           MANDNR,
                                                           KANZLEI,
                                                           BETRIEBNR,
                                                           FIBU,
                                                           WE_DATUM,
                                                           WE_SCHEIN_NR
) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", conn);


                // Enlisted in the same transaction as the delete, which ODBC requires while that
                // transaction is pending.
                cmd.Transaction = trans;
                cmd.Parameters.AddWithValue("ID", wareneingangInfo.WK_ID);
                cmd.Parameters.AddWithValue("ID_CSV2ORDER", string.IsNullOrEmpty(wareneingangInfo.ID_CSV2ORDER) ? "" : wareneingangInfo.ID_CSV2ORDER);
                if (wareneingangInfo.EINLESE_DATUM <= new DateTime(1900, 01, 01, 0, 0, 0))
                {
                    cmd.Parameters.AddWithValue("EINLESE_DATUM", new DateTime(1900, 01, 01, 0, 0, 0));
                }
                else
                {
                    cmd.Parameters.AddWithValue("EINLESE_DATUM", wareneingangInfo.EINLESE_DATUM);
                }
                cmd.Parameters.AddWithValue("EINLESER", string.IsNullOrEmpty(wareneingangInfo.EINLESER) ? "" : wareneingangInfo.EINLESER);
                cmd.Parameters.AddWithValue("QUELLE", string.IsNullOrEmpty(wareneingangInfo.QUELLE) ? "" : wareneingangInfo.QUELLE);
                cmd.Parameters.AddWithValue("INT_ARTIKEL_NR", string.IsNullOrEmpty(wareneingangInfo.INT_ARTIKEL_NR) ? "" : wareneingangInfo.INT_ARTIKEL_NR);
                cmd.Parameters.AddWithValue("INT_ARTIKEL_BEZ", string.IsNullOrEmpty(wareneingangInfo.INT_ARTIKEL_BEZ) ? "" : wareneingangInfo.INT_ARTIKEL_BEZ);
                cmd.Parameters.AddWithValue("MENGE", wareneingangInfo.MENGE);
                cmd.Parameters.AddWithValue("MENGE_ART", string.IsNullOrEmpty(wareneingangInfo.MENGE_ART) ? "" : wareneingangInfo.MENGE_ART);
                cmd.Parameters.AddWithValue("NETTO_PREIS", wareneingangInfo.NETTO_PREIS);
                cmd.Parameters.AddWithValue("BRUTTO_PREIS", wareneingangInfo.BRUTTO_PREIS);
                cmd.Parameters.AddWithValue("MWST", wareneingangInfo.MWST);
                cmd.Parameters.AddWithValue("EAN", string.IsNullOrEmpty(wareneingangInfo.EAN) ? "" : wareneingangInfo.EAN);
                cmd.Parameters.AddWithValue("PZN", string.IsNullOrEmpty(wareneingangInfo.PZN) ? "" : wareneingangInfo.PZN);
                cmd.Parameters.AddWithValue("EXT_ARTIKEL_NR", string.IsNullOrEmpty(wareneingangInfo.EXT_ARTIKEL_NR) ? "" : wareneingangInfo.EXT_ARTIKEL_NR);
                cmd.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", string.IsNullOrEmpty(wareneingangInfo.EXT_ARTIKEL_BEZ) ? "" : wareneingangInfo.EXT_ARTIKEL_BEZ);
                cmd.Parameters.AddWithValue("IDENT1", string.IsNullOrEmpty(wareneingangInfo.IDENT1) ? "" : wareneingangInfo.IDENT1);
                cmd.Parameters.AddWithValue("IDENT2", string.IsNullOrEmpty(wareneingangInfo.IDENT2) ? "" : wareneingangInfo.IDENT2);
                cmd.Parameters.AddWithValue("IDENT3", string.IsNullOrEmpty(wareneingangInfo.IDENT3) ? "" : wareneingangInfo.IDENT3);
                cmd.Parameters.AddWithValue("IDENT4", string.IsNullOrEmpty(wareneingangInfo.IDENT4) ? "" : wareneingangInfo.IDENT4);
                cmd.Parameters.AddWithValue("IDENT5", string.IsNullOrEmpty(wareneingangInfo.IDENT5) ? "" : wareneingangInfo.IDENT5);
                cmd.Parameters.AddWithValue("IDENT6", string.IsNullOrEmpty(wareneingangInfo.IDENT6) ? "" : wareneingangInfo.IDENT6);
                cmd.Parameters.AddWithValue("IDENT7", string.IsNullOrEmpty(wareneingangInfo.IDENT7) ? "" : wareneingangInfo.IDENT7);
                cmd.Parameters.AddWithValue("IDENT8", string.IsNullOrEmpty(wareneingangInfo.IDENT8) ? "" : wareneingangInfo.IDENT8);
                cmd.Parameters.AddWithValue("IDENT9", string.IsNullOrEmpty(wareneingangInfo.IDENT9) ? "" : wareneingangInfo.IDENT9);
                if (wareneingangInfo.BESTELL_DATUM <= new DateTime(1900, 01, 01, 0, 0, 0))
                {
                    cmd.Parameters.AddWithValue("BESTELL_DATUM", new DateTime(1900, 01, 01, 0, 0, 0));
                }
                else
                {
                    cmd.Parameters.AddWithValue("BESTELL_DATUM", wareneingangInfo.BESTELL_DATUM);
                }
                cmd.Parameters.AddWithValue("BESTELLER", string.IsNullOrEmpty(wareneingangInfo.BESTELLER) ? "" : wareneingangInfo.BESTELLER);
                cmd.Parameters.AddWithValue("ORIGIN", string.IsNullOrEmpty(wareneingangInfo.ORIGIN) ? "" : wareneingangInfo.ORIGIN);
                // LIEF_HEFT_ID is taken from the sHEFT_ID argument and not from the object. Unlike
                // the other strings, a null here is not turned into "".
                cmd.Parameters.AddWithValue("LIEF_HEFT_ID", sHEFT_ID);
                cmd.Parameters.AddWithValue("PARENT_UID", string.IsNullOrEmpty(wareneingangInfo.PARENT_UID) ? "" : wareneingangInfo.PARENT_UID);
                cmd.Parameters.AddWithValue("INT_LIEFERANT", wareneingangInfo.INT_LIEFERANT);
                cmd.Parameters.AddWithValue("EXT_LIEFERANT", string.IsNullOrEmpty(wareneingangInfo.EXT_LIEFERANT) ? "" : wareneingangInfo.EXT_LIEFERANT);
                cmd.Parameters.AddWithValue("MANDNR", wareneingangInfo.MANDNR);
                cmd.Parameters.AddWithValue("KANZLEI", wareneingangInfo.KANZLEI);
                cmd.Parameters.AddWithValue("BETRIEBNR", wareneingangInfo.BETRIEBNR);
                cmd.Parameters.AddWithValue("FIBU", wareneingangInfo.FIBU);

                if (wareneingangInfo.WE_DATUM <= new DateTime(1900, 01, 01, 0, 0, 0))
                {
                    cmd.Parameters.AddWithValue("WE_DATUM", new DateTime(1900, 01, 01, 0, 0, 0));
                }
                else
                {
                    cmd.Parameters.AddWithValue("WE_DATUM", wareneingangInfo.WE_DATUM);
                }

                cmd.Parameters.AddWithValue("WE_SCHEIN_NR", string.IsNullOrEmpty(wareneingangInfo.WE_SCHEIN_NR) ? "" : wareneingangInfo.WE_SCHEIN_NR);




                cmd.ExecuteNonQuery();
                // After a successful commit the archived row is final. Nothing in this method
                // removes the matching row from the active table.
                trans.Commit();

                
                

                return true;
            }
            catch
            {
                if (trans != null)
                {
                    try { trans.Rollback(); } catch { }
                }
                // Every failure, including a failed BeginTransaction, ends here with false, and
                // the exception is discarded.
                return false;
            }
        }

        /// <summary>
        /// Copies every column except ID and LIEF_HEFT_ID from the current reader row into the
        /// object. Both load methods share it, so a column change must be made here once and in
        /// both insert lists.
        /// </summary>
        private static void SetWareneingangInfoBasePropsFromReader(OdbcDataReader odbcReader, WareneingangInfoBase wareneingangInfo)
        {
            wareneingangInfo.ID_CSV2ORDER = odbcReader["ID_CSV2ORDER"].ToString();
            // This cast is unguarded. A null EINLESE_DATUM throws InvalidCastException and stops
            // the load.
            wareneingangInfo.EINLESE_DATUM = (DateTime)odbcReader["EINLESE_DATUM"];
            // Where a column is checked against DBNull, a null becomes "" and the value is
            // otherwise turned into text.
            wareneingangInfo.EINLESER = odbcReader["EINLESER"] == DBNull.Value ? "" : odbcReader["EINLESER"].ToString();
            wareneingangInfo.QUELLE = odbcReader["QUELLE"] == DBNull.Value ? "" : odbcReader["QUELLE"].ToString();
            wareneingangInfo.INT_ARTIKEL_NR = odbcReader["INT_ARTIKEL_NR"] == DBNull.Value ? "" : odbcReader["INT_ARTIKEL_NR"].ToString();
            wareneingangInfo.INT_ARTIKEL_BEZ = odbcReader["INT_ARTIKEL_BEZ"] == DBNull.Value ? "" : odbcReader["INT_ARTIKEL_BEZ"].ToString();
            wareneingangInfo.MENGE = odbcReader["MENGE"] == DBNull.Value ? 0 : Convert.ToDouble(odbcReader["MENGE"]);
            wareneingangInfo.MENGE_ART = odbcReader["MENGE_ART"] == DBNull.Value ? "" : odbcReader["MENGE_ART"].ToString();
            // The text form has its comma swapped for a dot before conversion and is parsed with
            // the invariant culture; "12,50" becomes "12.50" and then
            // 12.5.
            wareneingangInfo.NETTO_PREIS = (double)Convert.ToDecimal(odbcReader["NETTO_PREIS"].ToString().Replace(",", "."), CultureInfo.InvariantCulture);
            // A null price or tax value turns into "" through ToString, and Convert.ToDecimal then
            // throws FormatException. These three columns therefore need a value in every row.
            wareneingangInfo.BRUTTO_PREIS = (double)Convert.ToDecimal(odbcReader["BRUTTO_PREIS"].ToString().Replace(",", "."), CultureInfo.InvariantCulture);
            wareneingangInfo.MWST = (double)Convert.ToDecimal(odbcReader["MWST"].ToString().Replace(",", "."), CultureInfo.InvariantCulture);
            // DBNull.ToString() returns an empty string, so these unchecked text columns also end
            // up as "" when null.
            wareneingangInfo.EAN = odbcReader["EAN"].ToString();
            wareneingangInfo.PZN = odbcReader["PZN"].ToString();
            wareneingangInfo.EXT_ARTIKEL_BEZ = odbcReader["EXT_ARTIKEL_BEZ"].ToString();
            wareneingangInfo.EXT_ARTIKEL_NR = odbcReader["EXT_ARTIKEL_NR"].ToString();
            wareneingangInfo.IDENT1 = odbcReader["IDENT1"].ToString();
            wareneingangInfo.IDENT2 = odbcReader["IDENT2"].ToString();
            wareneingangInfo.IDENT3 = odbcReader["IDENT3"].ToString();
            wareneingangInfo.IDENT4 = odbcReader["IDENT4"].ToString();
            wareneingangInfo.IDENT5 = odbcReader["IDENT5"].ToString();
            wareneingangInfo.IDENT6 = odbcReader["IDENT6"].ToString();
            wareneingangInfo.IDENT7 = odbcReader["IDENT7"].ToString();
            wareneingangInfo.IDENT8 = odbcReader["IDENT8"].ToString();
            wareneingangInfo.IDENT9 = odbcReader["IDENT9"].ToString();
            wareneingangInfo.BESTELLER = odbcReader["BESTELLER"].ToString();
            wareneingangInfo.ORIGIN = odbcReader["ORIGIN"].ToString();
            wareneingangInfo.PARENT_UID = odbcReader["PARENT_UID"].ToString();
            // Unboxing needs the driver to return exactly an Int64. Any other numeric type, or a
            // null, throws InvalidCastException.
            wareneingangInfo.INT_LIEFERANT = (long)odbcReader["INT_LIEFERANT"];
            wareneingangInfo.EXT_LIEFERANT = odbcReader["EXT_LIEFERANT"].ToString();
            // These four casts unbox Int32 values and throw on a null or on any other numeric
            // type.
            wareneingangInfo.MANDNR = (int)odbcReader["MANDNR"];
            wareneingangInfo.KANZLEI = (int)odbcReader["KANZLEI"];
            wareneingangInfo.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
            wareneingangInfo.FIBU = (int)odbcReader["FIBU"];

            // A null leaves the object's existing BESTELL_DATUM unchanged instead of overwriting
            // it.
            if (odbcReader["BESTELL_DATUM"] != DBNull.Value)
            {
                wareneingangInfo.BESTELL_DATUM = (DateTime)odbcReader["BESTELL_DATUM"];
            }

            // A null leaves the object's existing WE_DATUM unchanged.
            if (odbcReader["WE_DATUM"] != DBNull.Value)
            {
                wareneingangInfo.WE_DATUM = (DateTime)odbcReader["WE_DATUM"];
            }


            // A null delivery-note number becomes "", matching how the save methods write empty
            // values.
            wareneingangInfo.WE_SCHEIN_NR = odbcReader["WE_SCHEIN_NR"] == DBNull.Value ? "" : odbcReader["WE_SCHEIN_NR"].ToString();
        }


        /// <summary>
        /// Loads the archived rows whose LIEF_HEFT_ID equals sHeftID. The result flag is only ever
        /// set to false, so the caller must set it to true before calling.
        /// </summary>
        public static WareneingangInfo[] LoadFromArc(string sHeftID, OdbcConnection odbcCon, ref bool result)
        {
            List<WareneingangInfo> items = new List<WareneingangInfo>();

            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            // There is no ORDER BY, so rows arrive in whatever order the database returns them,
            // unlike GetAllByHeftID.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_WARENEINGANG_ARC WHERE LIEF_HEFT_ID = ?", odbcCon);
            cmd.Parameters.AddWithValue("", sHeftID);

            using (OdbcDataReader r = cmd.ExecuteReader())
            {
                // Only errors raised while reading and converting rows are caught. Errors from
                // opening the connection or from ExecuteReader reach the caller as exceptions.
                try
                {
                    while (r.Read())
                    {
                        WareneingangInfo toAdd = new WareneingangInfo();
                        toAdd.WK_ID = r["ID"].ToString();
                        toAdd.LIEF_HEFT_ID = r["LIEF_HEFT_ID"].ToString();
                        SetWareneingangInfoBasePropsFromReader(r, toAdd);
                        items.Add(toAdd);
                    }
                }
                catch (Exception)
                {
                    // Reading stops at the first failing row. The rows read before it are still
                    // returned, so a caller must check result to tell a partial list from a
                    // complete one.
                    result = false;

                }
            }

            // With no matching rows, the result is an empty array and result keeps its value.
            return items.ToArray();
        }
    }
}
