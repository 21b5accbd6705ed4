/*
 * Reads and writes rows of the SYS_EXT_WE table over an ODBC connection the caller supplies, maps
 * each row to a SysExtWeInfo object, and copies single rows into SYS_EXT_WE_ARC and back. Rows
 * form a tree through PARENT_UID. SplitEntry adds two child rows under an existing row, and most
 * list queries self-join on PARENT_UID so that they return only rows without children: after a
 * split the original row drops out of those lists and its parts appear instead. Most readers map
 * each row through SetOrderInfoPropsFromReader; LoadFromArc calls the base mapper directly, and
 * GetAllByHeftID maps columns inline. All SQL uses positional ? markers, so values bind in the
 * order they are added, whatever names they carry.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;
using System.Windows;
using System.Data;
using System.Security.Principal;

namespace UAManagement.Wawi
{
    /// <summary>
    /// Holds only static methods and no fields, so the ODBC connection each method receives is the
    /// only state the methods share. Several methods open a closed connection, and none of them
    /// closes it, so the caller owns its lifetime. Modify, Delete, CheckForDelete,
    /// CheckAllForInvoice and SetProcessedByWorkflowServer never open it, so they must be given a
    /// connection that is already open.
    /// </summary>
    public class SysExtWe
    {
        /// <summary>
        /// Creates two new rows that together carry the quantity of _SysExtWeInfo and stores both
        /// with the original's EXT_WE_ID as their PARENT_UID. The original row is neither updated
        /// nor deleted. It drops out of GetAll and the other leaf-only queries only because it now
        /// has children, and ResetSplitEntry reverses the split by deleting those children.
        /// Failures are reported in the returned BoolResult rather than thrown, because every step,
        /// including opening the connection, runs inside the try.
        /// </summary>
        public static BoolResult SplitEntry(SysExtWeInfo _SysExtWeInfo, double dCuttedValue, OdbcConnection _OdbcCon)
        {
            BoolResult boolResult = new BoolResult(true, string.Empty);
            try
            {
                double parentMenge = 0;
                double sisterMenge = 0;

                // Worked example: MENGE 10 and dCuttedValue 4 give 4 to parentInfo and 6 to
                // sisterInfo. Nothing bounds dCuttedValue here. A cut of 10 leaves the second part
                // at 0, and a cut of 12 gives it -2.
                double totalMenge = _SysExtWeInfo.MENGE;
                parentMenge = dCuttedValue;
                sisterMenge = totalMenge - dCuttedValue;

                // Both parts are built from fresh objects and filled field by field instead of
                // being cloned. A field later added to SysExtWeInfo keeps its default in both
                // parts until a matching pair of assignments is added to this list.
                SysExtWeInfo parentInfo = new SysExtWeInfo();
                SysExtWeInfo sisterInfo = new SysExtWeInfo();

                // Both new rows point at the original row, not at each other. The words parent and
                // sister only tell the two new objects apart. GetSisterEntry finds one part from
                // the other through this shared PARENT_UID, and ResetSplitEntry deletes both
                // through it.
                parentInfo.PARENT_UID = _SysExtWeInfo.EXT_WE_ID;
                sisterInfo.PARENT_UID = _SysExtWeInfo.EXT_WE_ID;

                parentInfo.BESTELLER = _SysExtWeInfo.BESTELLER;
                sisterInfo.BESTELLER = _SysExtWeInfo.BESTELLER;
                parentInfo.BESTELL_DATUM = _SysExtWeInfo.BESTELL_DATUM;
                sisterInfo.BESTELL_DATUM = _SysExtWeInfo.BESTELL_DATUM;
                parentInfo.QUELLE = _SysExtWeInfo.QUELLE;
                sisterInfo.QUELLE = _SysExtWeInfo.QUELLE;
                parentInfo.EAN = _SysExtWeInfo.EAN;
                sisterInfo.EAN = _SysExtWeInfo.EAN;
                parentInfo.PZN = _SysExtWeInfo.PZN;
                sisterInfo.PZN = _SysExtWeInfo.PZN;
                parentInfo.MENGE_ART = _SysExtWeInfo.MENGE_ART;
                sisterInfo.MENGE_ART = _SysExtWeInfo.MENGE_ART;
                parentInfo.INT_ARTIKEL_BEZ = _SysExtWeInfo.INT_ARTIKEL_BEZ;
                sisterInfo.INT_ARTIKEL_BEZ = _SysExtWeInfo.INT_ARTIKEL_BEZ;
                parentInfo.INT_ARTIKEL_NR = _SysExtWeInfo.INT_ARTIKEL_NR;
                sisterInfo.INT_ARTIKEL_NR = _SysExtWeInfo.INT_ARTIKEL_NR;
                parentInfo.INT_LIEFERANT = _SysExtWeInfo.INT_LIEFERANT;
                sisterInfo.INT_LIEFERANT = _SysExtWeInfo.INT_LIEFERANT;
                parentInfo.EXT_ARTIKEL_BEZ = _SysExtWeInfo.EXT_ARTIKEL_BEZ;
                sisterInfo.EXT_ARTIKEL_BEZ = _SysExtWeInfo.EXT_ARTIKEL_BEZ;
                parentInfo.EXT_ARTIKEL_NR = _SysExtWeInfo.EXT_ARTIKEL_NR;
                sisterInfo.EXT_ARTIKEL_NR = _SysExtWeInfo.EXT_ARTIKEL_NR;
                parentInfo.EXT_LIEFERANT = _SysExtWeInfo.EXT_LIEFERANT;
                sisterInfo.EXT_LIEFERANT = _SysExtWeInfo.EXT_LIEFERANT;
                // The parts record the current Windows account name as EINLESER, not the reader of
                // the row being split. WindowsIdentity.GetCurrent is called once for each part, so
                // both calls return the same account.
                parentInfo.EINLESER = WindowsIdentity.GetCurrent().Name;
                sisterInfo.EINLESER = WindowsIdentity.GetCurrent().Name;
                parentInfo.LIEF_HEFT_ID = _SysExtWeInfo.LIEF_HEFT_ID;
                sisterInfo.LIEF_HEFT_ID = _SysExtWeInfo.LIEF_HEFT_ID;
                parentInfo.ID_CSV2ORDER = _SysExtWeInfo.ID_CSV2ORDER;
                sisterInfo.ID_CSV2ORDER = _SysExtWeInfo.ID_CSV2ORDER;
                parentInfo.MWST = _SysExtWeInfo.MWST;
                sisterInfo.MWST = _SysExtWeInfo.MWST;
                parentInfo.IDENT1 = _SysExtWeInfo.IDENT1;
                sisterInfo.IDENT1 = _SysExtWeInfo.IDENT1;
                parentInfo.IDENT2 = _SysExtWeInfo.IDENT2;
                sisterInfo.IDENT2 = _SysExtWeInfo.IDENT2;
                parentInfo.IDENT3 = _SysExtWeInfo.IDENT3;
                sisterInfo.IDENT3 = _SysExtWeInfo.IDENT3;
                parentInfo.IDENT4 = _SysExtWeInfo.IDENT4;
                sisterInfo.IDENT4 = _SysExtWeInfo.IDENT4;
                parentInfo.IDENT5 = _SysExtWeInfo.IDENT5;
                sisterInfo.IDENT5 = _SysExtWeInfo.IDENT5;
                parentInfo.IDENT6 = _SysExtWeInfo.IDENT6;
                sisterInfo.IDENT6 = _SysExtWeInfo.IDENT6;
                parentInfo.IDENT7 = _SysExtWeInfo.IDENT7;
                sisterInfo.IDENT7 = _SysExtWeInfo.IDENT7;
                parentInfo.IDENT8 = _SysExtWeInfo.IDENT8;
                sisterInfo.IDENT8 = _SysExtWeInfo.IDENT8;
                parentInfo.IDENT9 = _SysExtWeInfo.IDENT9;
                sisterInfo.IDENT9 = _SysExtWeInfo.IDENT9;
                // The parts also get a fresh EINLESE_DATUM instead of copying the original's.
                // DateTime.Now is read twice, so the two timestamps can differ by a few ticks.
                parentInfo.EINLESE_DATUM = System.DateTime.Now;
                sisterInfo.EINLESE_DATUM = DateTime.Now;
                // Each part gets a new GUID in "N" format: 32 hexadecimal digits without hyphens.
                // Because these ids are new, the DELETE inside WriteToDB matches no row, and the
                // INSERT always creates a fresh row.
                parentInfo.EXT_WE_ID = Guid.NewGuid().ToString("N");
                sisterInfo.EXT_WE_ID = Guid.NewGuid().ToString("N");
                parentInfo.BETRIEBNR = _SysExtWeInfo.BETRIEBNR;
                sisterInfo.BETRIEBNR = _SysExtWeInfo.BETRIEBNR;
                parentInfo.MANDNR = _SysExtWeInfo.MANDNR;
                sisterInfo.MANDNR = _SysExtWeInfo.MANDNR;
                parentInfo.KANZLEI = _SysExtWeInfo.KANZLEI;
                sisterInfo.KANZLEI = _SysExtWeInfo.KANZLEI;
                parentInfo.FIBU = _SysExtWeInfo.FIBU;
                sisterInfo.FIBU = _SysExtWeInfo.FIBU;
                parentInfo.WE_DATUM = _SysExtWeInfo.WE_DATUM;
                sisterInfo.WE_DATUM = _SysExtWeInfo.WE_DATUM;
                parentInfo.WE_SCHEIN_NR = _SysExtWeInfo.WE_SCHEIN_NR;
                sisterInfo.WE_SCHEIN_NR = _SysExtWeInfo.WE_SCHEIN_NR;
                parentInfo.DELETE_FLAG = _SysExtWeInfo.DELETE_FLAG;
                sisterInfo.DELETE_FLAG = _SysExtWeInfo.DELETE_FLAG;
                parentInfo.PROCESSED_BY_WFSERVER = _SysExtWeInfo.PROCESSED_BY_WFSERVER;
                sisterInfo.PROCESSED_BY_WFSERVER = _SysExtWeInfo.PROCESSED_BY_WFSERVER;
                parentInfo.ORIGIN = _SysExtWeInfo.ORIGIN;
                sisterInfo.ORIGIN = _SysExtWeInfo.ORIGIN;
                // MENGE is the only field whose value differs between the two parts. NETTO_PREIS
                // and BRUTTO_PREIS are copied unchanged, so they are not scaled to the smaller
                // quantities.
                parentInfo.MENGE = parentMenge;
                sisterInfo.MENGE = sisterMenge;
                parentInfo.NETTO_PREIS = _SysExtWeInfo.NETTO_PREIS;
                sisterInfo.NETTO_PREIS = _SysExtWeInfo.NETTO_PREIS;
                parentInfo.BRUTTO_PREIS = _SysExtWeInfo.BRUTTO_PREIS;
                sisterInfo.BRUTTO_PREIS = _SysExtWeInfo.BRUTTO_PREIS;
                parentInfo.KONTENVORSCHLAG = _SysExtWeInfo.KONTENVORSCHLAG;
                sisterInfo.KONTENVORSCHLAG = _SysExtWeInfo.KONTENVORSCHLAG;

                // The connection is opened inside the try, so a failure to open ends up in the
                // BoolResult like any other error instead of escaping to the caller.
                if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

                // The second write is attempted even when the first one returned false. Neither
                // write is undone when the other fails, so a failed split can leave one part
                // stored under the original row.
                bool bParentWritten = WriteToDB(parentInfo, _OdbcCon);
                // WriteToDB returns false instead of throwing, so its return value decides whether
                // Result is set to false.
                bool bSisterWritten = WriteToDB(sisterInfo, _OdbcCon);
                if (!bParentWritten || !bSisterWritten)
                {
                    boolResult.Result = false;
                    boolResult.Error = new CManageError("Fehler beim Speichern der geteilten Wareneingänge.");
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a null argument or a failure to open the connection,
                // becomes Result false. Only the exception message goes into CManageError; the
                // stack trace is dropped.
                boolResult.Result = false;
                boolResult.Error = new CManageError(ex.Message.ToString());
            }
            return boolResult;
        }

        /// <summary>
        /// Overwrites every other column of the row whose EXT_WE_ID matches, using the values in
        /// updatedExtWeInfo. EXT_WE_ID itself is used only in the WHERE clause and is never
        /// changed. The connection is not opened here, so the caller must pass an open one.
        /// Database errors pass through the catch-and-rethrow unchanged. When the statement
        /// completes, the method returns true whether or not any row matched.
        /// </summary>
        public static bool Modify(SysExtWeInfo updatedExtWeInfo, OdbcConnection odbcCon)
        {
            bool bResult = true;
            try
            {
                // The SET list names 40 columns, and the WHERE clause adds a 41st marker. Every
                // marker is positional, so adding or removing a column means changing both this
                // text and the AddWithValue sequence below at the same place.
                OdbcCommand odbcCmd = new OdbcCommand(@"UPDATE SYS_EXT_WE SET ID_CSV2ORDER=?,
                                                               EINLESE_DATUM=?,
                                                               EINLESER=?,
                                                               QUELLE=?,
                                                               INT_ARTIKEL_NR=?,
                                                               INT_ARTIKEL_BEZ=?,
                                                               MENGE=?,
                                                               MENGE_ART=?,
                                                               NETTO_PREIS=?,
                                                               BRUTTO_PREIS=?,
                                                               MWST=?,
                                                               EAN=?,
                                                               PZN=?,
                                                               EXT_ARTIKEL_NR=?,
                                                               EXT_ARTIKEL_BEZ=?,
                                                               IDENT1=?,
                                                               IDENT2=?,
                                                               IDENT3=?,
                                                               IDENT4=?,
                                                               IDENT5=?,
                                                               IDENT6=?,
                                                               IDENT7=?,
                                                               IDENT8=?,
                                                               IDENT9=?,
                                                               BESTELL_DATUM=?,
                                                               BESTELLER=?,
                                                               ORIGIN=?,
                                                               LIEF_HEFT_ID=?,
                                                               PARENT_UID=?,
                                                               INT_LIEFERANT=?,
                                                               EXT_LIEFERANT=?,
                                                               PROCESSED_BY_WFSERVER=?,
                                                               MANDNR=?,
                                                               KANZLEI=?,
                                                               BETRIEBNR=?,
                                                               FIBU=?,
                                                               WE_DATUM=?,
                                                               WE_SCHEIN_NR=?,
                                                               DELETE_FLAG=?,
                                                               KONTENVORSCHLAG=?
                                                               WHERE EXT_WE_ID=?", odbcCon);

                // Parameters bind strictly by position to the ? markers. This sequence must
                // therefore follow the SET list exactly and end with EXT_WE_ID for the WHERE
                // clause. The names given to AddWithValue are only labels. Null strings are sent
                // as empty strings, so a null property never turns a column into NULL through this
                // method.
                odbcCmd.Parameters.AddWithValue("ID_CSV2ORDER", updatedExtWeInfo.ID_CSV2ORDER ?? "");
                odbcCmd.Parameters.AddWithValue("EINLESE_DATUM", updatedExtWeInfo.EINLESE_DATUM);
                odbcCmd.Parameters.AddWithValue("EINLESER", updatedExtWeInfo.EINLESER ?? "");
                odbcCmd.Parameters.AddWithValue("QUELLE", updatedExtWeInfo.QUELLE ?? "");
                odbcCmd.Parameters.AddWithValue("INT_ARTIKEL_NR", updatedExtWeInfo.INT_ARTIKEL_NR ?? "");
                odbcCmd.Parameters.AddWithValue("INT_ARTIKEL_BEZ", updatedExtWeInfo.INT_ARTIKEL_BEZ ?? "");
                odbcCmd.Parameters.AddWithValue("MENGE", updatedExtWeInfo.MENGE);
                odbcCmd.Parameters.AddWithValue("MENGE_ART", updatedExtWeInfo.MENGE_ART ?? "");
                odbcCmd.Parameters.AddWithValue("NETTO_PREIS", updatedExtWeInfo.NETTO_PREIS);
                odbcCmd.Parameters.AddWithValue("BRUTTO_PREIS", updatedExtWeInfo.BRUTTO_PREIS);
                odbcCmd.Parameters.AddWithValue("MWST", updatedExtWeInfo.MWST);
                odbcCmd.Parameters.AddWithValue("EAN", updatedExtWeInfo.EAN ?? "");
                odbcCmd.Parameters.AddWithValue("PZN", updatedExtWeInfo.PZN ?? "");
                odbcCmd.Parameters.AddWithValue("EXT_ARTIKEL_NR", updatedExtWeInfo.EXT_ARTIKEL_NR ?? "");
                odbcCmd.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", updatedExtWeInfo.EXT_ARTIKEL_BEZ ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT1", updatedExtWeInfo.IDENT1 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT2", updatedExtWeInfo.IDENT2 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT3", updatedExtWeInfo.IDENT3 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT4", updatedExtWeInfo.IDENT4 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT5", updatedExtWeInfo.IDENT5 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT6", updatedExtWeInfo.IDENT6 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT7", updatedExtWeInfo.IDENT7 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT8", updatedExtWeInfo.IDENT8 ?? "");
                odbcCmd.Parameters.AddWithValue("IDENT9", updatedExtWeInfo.IDENT9 ?? "");
                // Dates earlier than 1 January 1900 are stored as NULL. Example: a WE_DATUM read
                // back from a NULL column holds DateTime.MinValue, year 1, which falls below the
                // cutoff and is written as NULL again. 1 January 1900 itself is written as a real
                // date. EINLESE_DATUM, bound above, has no such check and is sent as it is.
                if (updatedExtWeInfo.BESTELL_DATUM < new DateTime(1900, 1, 1))
                {
                    odbcCmd.Parameters.AddWithValue("BESTELL_DATUM", DBNull.Value);
                }
                else
                {
                    odbcCmd.Parameters.AddWithValue("BESTELL_DATUM", updatedExtWeInfo.BESTELL_DATUM);
                }
                odbcCmd.Parameters.AddWithValue("BESTELLER", updatedExtWeInfo.BESTELLER ?? "");
                odbcCmd.Parameters.AddWithValue("ORIGIN", updatedExtWeInfo.ORIGIN ?? "");
                odbcCmd.Parameters.AddWithValue("LIEF_HEFT_ID", updatedExtWeInfo.LIEF_HEFT_ID ?? "");
                odbcCmd.Parameters.AddWithValue("PARENT_UID", updatedExtWeInfo.PARENT_UID ?? "");
                odbcCmd.Parameters.AddWithValue("INT_LIEFERANT", updatedExtWeInfo.INT_LIEFERANT);
                odbcCmd.Parameters.AddWithValue("EXT_LIEFERANT", updatedExtWeInfo.EXT_LIEFERANT ?? "");
                odbcCmd.Parameters.AddWithValue("PROCESSED_BY_WFSERVER", updatedExtWeInfo.PROCESSED_BY_WFSERVER);
                odbcCmd.Parameters.AddWithValue("MANDNR", updatedExtWeInfo.MANDNR);
                odbcCmd.Parameters.AddWithValue("KANZLEI", updatedExtWeInfo.KANZLEI);
                odbcCmd.Parameters.AddWithValue("BETRIEBNR", updatedExtWeInfo.BETRIEBNR);
                odbcCmd.Parameters.AddWithValue("FIBU", updatedExtWeInfo.FIBU);
                // Same 1900 cutoff as BESTELL_DATUM, so a NULL WE_DATUM survives a read followed
                // by a Modify instead of becoming year 1 in the database.
                if (updatedExtWeInfo.WE_DATUM < new DateTime(1900, 1, 1))
                {
                    odbcCmd.Parameters.AddWithValue("WE_DATUM", DBNull.Value);
                }
                else
                {
                    odbcCmd.Parameters.AddWithValue("WE_DATUM", updatedExtWeInfo.WE_DATUM);
                }
                odbcCmd.Parameters.AddWithValue("WE_SCHEIN_NR", updatedExtWeInfo.WE_SCHEIN_NR ?? "");
                odbcCmd.Parameters.AddWithValue("DELETE_FLAG", updatedExtWeInfo.DELETE_FLAG);
                odbcCmd.Parameters.AddWithValue("KONTENVORSCHLAG", updatedExtWeInfo.KONTENVORSCHLAG);
                odbcCmd.Parameters.AddWithValue("EXT_WE_ID", updatedExtWeInfo.EXT_WE_ID);

                // The affected-row count is ignored, so an EXT_WE_ID that matches no row goes
                // unnoticed and the method still returns true.
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }
            return bResult;
        }

        /// <summary>
        /// Permanently deletes every row for one MANDNR, KANZLEI and FIBU combination, across all
        /// BETRIEBNR values, and ignores DELETE_FLAG. The fibu enum is bound as its integer value.
        /// The connection is opened before the try, so an error while opening propagates as an
        /// exception. An error from the DELETE itself is returned in the BoolResult, with the full
        /// exception text, stack trace included, appended after a newline.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                OdbcCommand odbcCmd = new OdbcCommand(@"DELETE FROM SYS_EXT_WE where MANDNR=? and KANZLEI=? and FIBU=?", con);
                odbcCmd.Parameters.AddWithValue("", nMandNr);
                odbcCmd.Parameters.AddWithValue("", nKanzlei);
                odbcCmd.Parameters.AddWithValue("", (int)fibu);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Wareneingänge.\nDetails: " + ex.ToString());
            }
            // On success the message is null. SplitEntry and ResetSplitEntry use string.Empty
            // instead, so callers should not rely on either form to detect success.
            return new BoolResult(true, (string)null);
        }

        /// <summary>
        /// Removes the one row with the given EXT_WE_ID permanently, whereas MarkAsDeleted only
        /// sets DELETE_FLAG. Child rows whose PARENT_UID names this id are left in place.
        /// Exceptions pass through unchanged. The method returns true whenever the statement runs,
        /// even if no row matched, and the connection must already be open.
        /// </summary>
        public static bool Delete(string sExtWeId, OdbcConnection odbcCon)
        {
            bool bResult = true;
            try
            {
                OdbcCommand odbcCmd = new OdbcCommand("DELETE FROM SYS_EXT_WE WHERE EXT_WE_ID=?", odbcCon);
                odbcCmd.Parameters.AddWithValue("ID", sExtWeId);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }
            return bResult;
        }

        /// <summary>
        /// Reverses a split by deleting the selected row together with every other row that shares
        /// its PARENT_UID. Once those parts are gone, the row they pointed at has no children
        /// again, so GetAll and the other leaf-only queries list it once more. The delete matches
        /// on the selected row's own PARENT_UID. Passing the row that was split therefore removes
        /// that row and its siblings, not its parts.
        /// </summary>
        public static BoolResult ResetSplitEntry(SysExtWeInfo _SelectedExtWeInfo, OdbcConnection _OdbcCon)
        {
            BoolResult boolResult = new BoolResult(true, string.Empty);
            // The connection is opened outside the try, so a failure to open throws instead of
            // being returned in the BoolResult.
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();
            try
            {
                // A line that was never split has an empty PARENT_UID and no parts to remove.
                if (string.IsNullOrEmpty(_SelectedExtWeInfo.PARENT_UID)) return boolResult;
                // Example: row X split into parts A and B, both with PARENT_UID X. Selecting A
                // deletes A and B, and X becomes a leaf again. If A had itself been split, A's own
                // parts are not touched and keep pointing at the deleted A. Without the empty
                // check above, this statement would match every row that WriteToDB stored with an
                // empty PARENT_UID.
                OdbcCommand odbcCmd = new OdbcCommand("DELETE FROM SYS_EXT_WE WHERE PARENT_UID = ?", _OdbcCon);
                odbcCmd.Parameters.AddWithValue("PARENT_UID", _SelectedExtWeInfo.PARENT_UID);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                boolResult.Result = false;
                boolResult.Error = new CManageError(ex.Message.ToString());
            }
            return boolResult;
        }

        /// <summary>
        /// Returns false if any selected row has DELETE_FLAG 1 in the database, and true otherwise,
        /// including for an empty array. It runs one query per element and keeps looping after a
        /// hit, because bReturn is only ever lowered and never raised again. The connection must
        /// already be open.
        /// </summary>
        public static bool CheckForDelete(SysExtWeInfo[] infoSelectedExtWes, OdbcConnection odbcCon)
        {
            bool bReturn = true;
            string sCommandString = "SELECT DELETE_FLAG FROM SYS_EXT_WE WHERE EXT_WE_ID=?";

            foreach (SysExtWeInfo item in infoSelectedExtWes)
            {
                OdbcCommand odbcCmd = new OdbcCommand(sCommandString, odbcCon);
                odbcCmd.Parameters.AddWithValue("EXT_WE_ID", item.EXT_WE_ID);

                // The scalar is unboxed straight to int, so the driver must return DELETE_FLAG as
                // Int32. An id with no row, or a row whose flag is NULL, yields a value this cast
                // cannot convert, and the exception propagates to the caller.
                if ((int)odbcCmd.ExecuteScalar() == 1)
                {
                    bReturn = false;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Lists the leaf rows of one MANDNR, BETRIEBNR, KANZLEI and FIBU scope that are neither
        /// soft-deleted nor yet processed, ordered by INT_LIEFERANT. The self-join on PARENT_UID
        /// together with SEW.EXT_WE_ID IS NULL drops every row that has at least one child, so
        /// after a split only the parts are listed. PROCESSED_BY_WFSERVER may be NULL or 0.
        /// DELETE_FLAG must equal 0, so a row whose flag is NULL is left out as well.
        /// </summary>
        public static List<SysExtWeInfo> GetAllNotProcessedByWorkflowServer(int nMandNr, int nBetriebNr, int nKanzlei, int nFibu, OdbcConnection _OdbcCon)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            try
            {
                if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

                // The select list ends with SEW.EXT_WE_ID, a second column named EXT_WE_ID. The
                // WHERE clause forces it to NULL in every row that is returned.
                string sSelectCmd = @"SELECT SysExtWe.EXT_WE_ID
                                              ,SysExtWe.ID_CSV2ORDER
                                              ,SysExtWe.EINLESE_DATUM
                                              ,SysExtWe.EINLESER
                                              ,SysExtWe.QUELLE
                                              ,SysExtWe.INT_ARTIKEL_NR
                                              ,SysExtWe.INT_ARTIKEL_BEZ
                                              ,SysExtWe.MENGE
                                              ,SysExtWe.MENGE_ART
                                              ,SysExtWe.NETTO_PREIS
                                              ,SysExtWe.BRUTTO_PREIS
                                              ,SysExtWe.MWST
                                              ,SysExtWe.EAN
                                              ,SysExtWe.PZN
                                              ,SysExtWe.EXT_ARTIKEL_NR
                                              ,SysExtWe.EXT_ARTIKEL_BEZ
                                              ,SysExtWe.IDENT1
                                              ,SysExtWe.IDENT2
                                              ,SysExtWe.IDENT3
                                              ,SysExtWe.IDENT4
                                              ,SysExtWe.IDENT5
                                              ,SysExtWe.IDENT6
                                              ,SysExtWe.IDENT7
                                              ,SysExtWe.IDENT8
                                              ,SysExtWe.IDENT9
                                              ,SysExtWe.BESTELL_DATUM
                                              ,SysExtWe.BESTELLER
                                              ,SysExtWe.ORIGIN
                                              ,SysExtWe.LIEF_HEFT_ID
                                              ,SysExtWe.PARENT_UID
                                              ,SysExtWe.INT_LIEFERANT
                                              ,SysExtWe.EXT_LIEFERANT
                                              ,SysExtWe.PROCESSED_BY_WFSERVER
                                              ,SysExtWe.MANDNR
                                              ,SysExtWe.KANZLEI
                                              ,SysExtWe.BETRIEBNR
                                              ,SysExtWe.FIBU
                                              ,SysExtWe.WE_DATUM
                                              ,SysExtWe.WE_SCHEIN_NR
                                              ,SysExtWe.DELETE_FLAG
                                              ,SysExtWe.KONTENVORSCHLAG
                                              ,SEW.EXT_WE_ID
                                               FROM SYS_EXT_WE AS SysExtWe
                                               Left JOIN SYS_EXT_WE AS SEW ON SysExtWe.EXT_WE_ID = SEW.PARENT_UID WHERE SEW.EXT_WE_ID IS NULL and SysExtWe.MANDNR=? and SysExtWe.BETRIEBNR=? and SysExtWe.KANZLEI=? and SysExtWe.FIBU=? and SysExtWe.DELETE_FLAG=0 and (SysExtWe.PROCESSED_BY_WFSERVER is  NULL or SysExtWe.PROCESSED_BY_WFSERVER=0) order by SysExtWe.INT_LIEFERANT";

                var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
                // The four values bind in order to MANDNR, BETRIEBNR, KANZLEI and FIBU in the
                // WHERE clause. Swapping two of these lines would silently filter on the wrong
                // columns.
                odbcCmd.Parameters.AddWithValue("", nMandNr);
                odbcCmd.Parameters.AddWithValue("", nBetriebNr);
                odbcCmd.Parameters.AddWithValue("", nKanzlei);
                odbcCmd.Parameters.AddWithValue("", nFibu);

                using (var odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                        SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                        retValue.Add(sysExtWeInfo);
                    }
                }
                return retValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the direct children of sExt_We_ID, meaning the rows whose PARENT_UID equals it,
        /// in no specified order and with soft-deleted rows included. An empty list means the row
        /// was never split or its parts have been removed. GetChildOrdersForID runs the same query.
        /// </summary>
        public static List<SysExtWeInfo> GetChildExtWeInfos(string sExt_We_ID, OdbcConnection _OdbcCon)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            string sSelectCmd = @"SELECT EXT_WE_ID
                                              ,ID_CSV2ORDER
                                              ,EINLESE_DATUM
                                              ,EINLESER
                                              ,QUELLE
                                              ,INT_ARTIKEL_NR
                                              ,INT_ARTIKEL_BEZ
                                              ,MENGE
                                              ,MENGE_ART
                                              ,NETTO_PREIS
                                              ,BRUTTO_PREIS
                                              ,MWST
                                              ,EAN
                                              ,PZN
                                              ,EXT_ARTIKEL_NR
                                              ,EXT_ARTIKEL_BEZ
                                              ,IDENT1
                                              ,IDENT2
                                              ,IDENT3
                                              ,IDENT4
                                              ,IDENT5
                                              ,IDENT6
                                              ,IDENT7
                                              ,IDENT8
                                              ,IDENT9
                                              ,BESTELL_DATUM
                                              ,BESTELLER
                                              ,ORIGIN
                                              ,LIEF_HEFT_ID
                                              ,PARENT_UID
                                              ,INT_LIEFERANT
                                              ,EXT_LIEFERANT
                                              ,PROCESSED_BY_WFSERVER
                                              ,MANDNR
                                              ,KANZLEI
                                              ,BETRIEBNR
                                              ,FIBU
                                              ,WE_DATUM
                                              ,WE_SCHEIN_NR
                                              ,DELETE_FLAG
                                              ,KONTENVORSCHLAG
                                               FROM SYS_EXT_WE WHERE PARENT_UID = ?";

            var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
            odbcCmd.Parameters.AddWithValue("PARENT_UID", sExt_We_ID);

            using (var odbcReader = odbcCmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                    SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                    retValue.Add(sysExtWeInfo);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns true when BuWk.GetByWK_UID returns at least one entry for the id, and false
        /// otherwise. It checks one id per call. CheckAllForInvoice answers the same kind of
        /// question for a whole batch with a single COUNT query against SYS_BU_WK.
        /// </summary>
        public static bool CheckLinkToInvoice(string sExtWeID, OdbcConnection _OdbcCon)
        {
            bool bReturn = true;
            if (BuWk.GetByWK_UID(sExtWeID, _OdbcCon).Count <= 0) bReturn = false;
            return bReturn;
        }

        /// <summary>
        /// Soft-deletes a row by setting DELETE_FLAG to 1. The row stays in the table, but GetAll,
        /// GetAllNotProcessedByWorkflowServer and both GetSmallestUnlinkedDate methods skip it, and
        /// CheckForDelete reports it. The parameter buWKID is compared with EXT_WE_ID. The method
        /// returns true whenever the statement runs, and database errors propagate.
        /// </summary>
        public static bool MarkAsDeleted(string buWKID, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
            var comm = new OdbcCommand("update SYS_EXT_WE set DELETE_FLAG=1 where EXT_WE_ID=?", odbcCon);
            comm.Parameters.AddWithValue("", buWKID);
            comm.ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Counts the SYS_BU_WK rows whose UID_WK matches any of the given EXT_WE_IDs and returns
        /// true if the count is above zero. The connection must already be open. Duplicate ids are
        /// bound twice and do not change the answer.
        /// </summary>
        public static bool CheckAllForInvoice(SysExtWeInfo[] _SysExtWeInfos, OdbcConnection _OdbcCon)
        {
            bool bReturn = false;
            List<string> WeInfos = new List<string>();
            foreach (SysExtWeInfo weInfo in _SysExtWeInfos)
            {
                WeInfos.Add(weInfo.EXT_WE_ID);
            }
            // An empty array returns false before any SQL is built; otherwise the statement would
            // contain the empty list IN (), which is not valid SQL.
            if (WeInfos.Count == 0) return bReturn;
            // The IN list gets one marker per id. Three rows produce IN (?,?,?), and the loop on
            // the next line binds their ids in the same order.
            var comm = new OdbcCommand("SELECT COUNT(*) FROM SYS_BU_WK WHERE UID_WK IN (" + string.Join(",", WeInfos.ConvertAll(s => "?")) + ")", _OdbcCon);
            foreach (string sWeInfo in WeInfos) comm.Parameters.AddWithValue("", sWeInfo);
            // Convert.ToInt32 accepts whatever numeric type the driver returns for COUNT(*),
            // whereas a direct (int) unbox would fail on a long, for example.
            if (Convert.ToInt32(comm.ExecuteScalar()) > 0) bReturn = true;
            return bReturn;
        }

        /// <summary>
        /// Returns the other rows that share sParentUID, which after SplitEntry is the one other
        /// part of the same split. NOT IN with a single marker compares against just that id, the
        /// same as &lt;&gt;. WriteToDB stores a null PARENT_UID as an empty string, so an empty
        /// sParentUID matches every top-level row written that way.
        /// </summary>
        public static List<SysExtWeInfo> GetSisterEntry(string sParentUID, string sExtWeID, OdbcConnection _OdbcCon)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            string sSelectCmd = @"SELECT   EXT_WE_ID  
                                                ,ID_CSV2ORDER
                                                ,EINLESE_DATUM
                                                ,EINLESER
                                                ,QUELLE
                                                ,INT_ARTIKEL_NR
                                                ,INT_ARTIKEL_BEZ
                                                ,MENGE
                                                ,MENGE_ART
                                                ,NETTO_PREIS
                                                ,BRUTTO_PREIS
                                                ,MWST
                                                ,EAN
                                                ,PZN
                                                ,EXT_ARTIKEL_NR
                                                ,EXT_ARTIKEL_BEZ
                                                ,IDENT1
                                                ,IDENT2
                                                ,IDENT3
                                                ,IDENT4
                                                ,IDENT5
                                                ,IDENT6
                                                ,IDENT7
                                                ,IDENT8
                                                ,IDENT9
                                                ,BESTELL_DATUM
                                                ,BESTELLER
                                                ,ORIGIN
                                                ,LIEF_HEFT_ID
                                                ,PARENT_UID
                                                ,INT_LIEFERANT
                                                ,EXT_LIEFERANT
                                                ,PROCESSED_BY_WFSERVER
                                                ,MANDNR
                                                ,KANZLEI
                                                ,BETRIEBNR
                                                ,FIBU
                                                ,WE_DATUM
                                                ,WE_SCHEIN_NR
                                                ,DELETE_FLAG
                                                ,KONTENVORSCHLAG
                                                FROM SYS_EXT_WE WHERE PARENT_UID = ? AND EXT_WE_ID NOT IN (?)";

            var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
            // The names are only labels. The first value binds to PARENT_UID = ? and the second to
            // NOT IN (?).
            odbcCmd.Parameters.AddWithValue("EXT_WE_ID_PARENT", sParentUID);
            odbcCmd.Parameters.AddWithValue("EXT_WE_ID_IN", sExtWeID);

            using (var odbcReader = odbcCmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                    SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                    retValue.Add(sysExtWeInfo);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns the children of the siblings of sExtWeID. The query takes the rows under
        /// sParentUID other than sExtWeID, joins each of them to the rows whose PARENT_UID is that
        /// sibling's id, and drops siblings that have no children. Example: X split into A and B,
        /// then B split into B1 and B2. Called with (X, A), it returns B1 and B2. Soft-deleted rows
        /// are included.
        /// </summary>
        public static List<SysExtWeInfo> GetSisterExtWeInfos(string sParentUID, string sExtWeID, OdbcConnection _OdbcCon, bool bRecursive = false)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            string sSelectCmd = @"SELECT  SEW.EXT_WE_ID  
                                                ,SEW.ID_CSV2ORDER
                                                ,SEW.EINLESE_DATUM
                                                ,SEW.EINLESER
                                                ,SEW.QUELLE
                                                ,SEW.INT_ARTIKEL_NR
                                                ,SEW.INT_ARTIKEL_BEZ
                                                ,SEW.MENGE
                                                ,SEW.MENGE_ART
                                                ,SEW.NETTO_PREIS
                                                ,SEW.BRUTTO_PREIS
                                                ,SEW.MWST
                                                ,SEW.EAN
                                                ,SEW.PZN
                                                ,SEW.EXT_ARTIKEL_NR
                                                ,SEW.EXT_ARTIKEL_BEZ
                                                ,SEW.IDENT1
                                                ,SEW.IDENT2
                                                ,SEW.IDENT3
                                                ,SEW.IDENT4
                                                ,SEW.IDENT5
                                                ,SEW.IDENT6
                                                ,SEW.IDENT7
                                                ,SEW.IDENT8
                                                ,SEW.IDENT9
                                                ,SEW.BESTELL_DATUM
                                                ,SEW.BESTELLER
                                                ,SEW.ORIGIN
                                                ,SEW.LIEF_HEFT_ID
                                                ,SEW.PARENT_UID
                                                ,SEW.INT_LIEFERANT
                                                ,SEW.EXT_LIEFERANT
                                                ,SEW.PROCESSED_BY_WFSERVER
                                                ,SEW.MANDNR
                                                ,SEW.KANZLEI
                                                ,SEW.BETRIEBNR
                                                ,SEW.FIBU
                                                ,SEW.WE_DATUM
                                                ,SEW.WE_SCHEIN_NR
                                                ,SEW.DELETE_FLAG
                                                ,SEW.KONTENVORSCHLAG
                                                FROM SYS_EXT_WE AS SysExtWe LEFT JOIN SYS_EXT_WE AS SEW ON SysExtWe.EXT_WE_ID = SEW.PARENT_UID WHERE SysExtWe.PARENT_UID = ? AND (SysExtWe.EXT_WE_ID NOT IN (?)) AND (SEW.EXT_WE_ID IS NOT NULL)";

            var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
            odbcCmd.Parameters.AddWithValue("EXT_WE_ID_PARENT", sParentUID);
            odbcCmd.Parameters.AddWithValue("EXT_WE_ID_IN", sExtWeID);

            using (var odbcReader = odbcCmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                    SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                    retValue.Add(sysExtWeInfo);
                }
            }
            // With bRecursive set, each returned row is passed back in as its own PARENT_UID and
            // EXT_WE_ID, which asks for the children of its siblings one generation lower. In the
            // example, B1 yields the children of B2, and B2 yields those of B1. Each result is
            // appended after the first level. The recursion ends once no sibling in a generation
            // has been split.
            if (bRecursive)
            {
                if (retValue.Count > 0)
                {
                    List<SysExtWeInfo> temp = new List<SysExtWeInfo>();
                    foreach (SysExtWeInfo item in retValue)
                    {
                        temp.AddRange(GetSisterExtWeInfos(item.PARENT_UID, item.EXT_WE_ID, _OdbcCon, true));
                    }
                    retValue.AddRange(temp);
                    return retValue;
                }
                else
                    return retValue;
            }
            else
                return retValue;
        }

        /// <summary>
        /// Returns the row whose EXT_WE_ID equals sWK_ID. When there is none, it returns a new
        /// SysExtWeInfo rather than null, so callers must inspect its fields to detect a miss. Each
        /// row read is mapped onto the same object, so if several rows matched, the last one read
        /// would win. Exceptions pass through the catch-and-rethrow unchanged.
        /// </summary>
        public static SysExtWeInfo GetByID(string sWK_ID, OdbcConnection _OdbcCon)
        {
            SysExtWeInfo retValue = new SysExtWeInfo();
            try
            {
                if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

                string sSelectCmd = @"SELECT EXT_WE_ID
                                              ,ID_CSV2ORDER
                                              ,EINLESE_DATUM
                                              ,EINLESER
                                              ,QUELLE
                                              ,INT_ARTIKEL_NR
                                              ,INT_ARTIKEL_BEZ
                                              ,MENGE
                                              ,MENGE_ART
                                              ,NETTO_PREIS
                                              ,BRUTTO_PREIS
                                              ,MWST
                                              ,EAN
                                              ,PZN
                                              ,EXT_ARTIKEL_NR
                                              ,EXT_ARTIKEL_BEZ
                                              ,IDENT1
                                              ,IDENT2
                                              ,IDENT3
                                              ,IDENT4
                                              ,IDENT5
                                              ,IDENT6
                                              ,IDENT7
                                              ,IDENT8
                                              ,IDENT9
                                              ,BESTELL_DATUM
                                              ,BESTELLER
                                              ,ORIGIN
                                              ,LIEF_HEFT_ID
                                              ,PARENT_UID
                                              ,INT_LIEFERANT
                                              ,EXT_LIEFERANT
                                              ,PROCESSED_BY_WFSERVER
                                              ,MANDNR
                                              ,KANZLEI
                                              ,BETRIEBNR
                                              ,FIBU
                                              ,WE_DATUM
                                              ,WE_SCHEIN_NR
                                              ,DELETE_FLAG
                                              ,KONTENVORSCHLAG
                                              FROM SYS_EXT_WE WHERE EXT_WE_ID=?";

                var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
                odbcCmd.Parameters.AddWithValue("EXT_WE_ID", sWK_ID);

                using (var odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        SetOrderInfoPropsFromReader(odbcReader, retValue);
                    }
                }
                return retValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the same query as GetChildExtWeInfos and gives the same result: every row whose
        /// PARENT_UID equals sWK_ID, soft-deleted rows included, in no specified order. It differs
        /// only in shape, with the open call inside a try whose catch rethrows unchanged.
        /// </summary>
        public static List<SysExtWeInfo> GetChildOrdersForID(string sWK_ID, OdbcConnection _OdbcCon)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            try
            {
                if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

                string sSelectCmd = @"SELECT EXT_WE_ID
                                              ,ID_CSV2ORDER
                                              ,EINLESE_DATUM
                                              ,EINLESER
                                              ,QUELLE
                                              ,INT_ARTIKEL_NR
                                              ,INT_ARTIKEL_BEZ
                                              ,MENGE
                                              ,MENGE_ART
                                              ,NETTO_PREIS
                                              ,BRUTTO_PREIS
                                              ,MWST
                                              ,EAN
                                              ,PZN
                                              ,EXT_ARTIKEL_NR
                                              ,EXT_ARTIKEL_BEZ
                                              ,IDENT1
                                              ,IDENT2
                                              ,IDENT3
                                              ,IDENT4
                                              ,IDENT5
                                              ,IDENT6
                                              ,IDENT7
                                              ,IDENT8
                                              ,IDENT9
                                              ,BESTELL_DATUM
                                              ,BESTELLER
                                              ,ORIGIN
                                              ,LIEF_HEFT_ID
                                              ,PARENT_UID
                                              ,INT_LIEFERANT
                                              ,EXT_LIEFERANT
                                              ,PROCESSED_BY_WFSERVER
                                              ,MANDNR
                                              ,KANZLEI
                                              ,BETRIEBNR
                                              ,FIBU
                                              ,WE_DATUM
                                              ,WE_SCHEIN_NR
                                              ,DELETE_FLAG
                                              ,KONTENVORSCHLAG
                                              FROM SYS_EXT_WE WHERE PARENT_UID = ?";

                var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
                odbcCmd.Parameters.AddWithValue("PARENT_UID", sWK_ID);

                using (var odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                        SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                        retValue.Add(sysExtWeInfo);
                    }
                }
                return retValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists every leaf row that is not soft-deleted, across all MANDNR, KANZLEI, BETRIEBNR and
        /// FIBU values, in no specified order. In SQL, DELETE_FLAG &lt;&gt; 1 is not true for NULL,
        /// so rows with a NULL flag are left out, just as the = 0 test leaves them out in
        /// GetAllNotProcessedByWorkflowServer.
        /// </summary>
        public static List<SysExtWeInfo> GetAll(OdbcConnection _OdbcCon)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            try
            {
                if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

                // SEW.EXT_WE_ID sits between WE_DATUM and WE_SCHEIN_NR here, and the IS NULL
                // filter makes it NULL in every result row. The mapper looks columns up by name,
                // so this position does not shift the fields that follow it.
                string sSelectCmd = @"SELECT SysExtWe.EXT_WE_ID
                                              ,SysExtWe.ID_CSV2ORDER
                                              ,SysExtWe.EINLESE_DATUM
                                              ,SysExtWe.EINLESER
                                              ,SysExtWe.QUELLE
                                              ,SysExtWe.INT_ARTIKEL_NR
                                              ,SysExtWe.INT_ARTIKEL_BEZ
                                              ,SysExtWe.MENGE
                                              ,SysExtWe.MENGE_ART
                                              ,SysExtWe.NETTO_PREIS
                                              ,SysExtWe.BRUTTO_PREIS
                                              ,SysExtWe.MWST
                                              ,SysExtWe.EAN
                                              ,SysExtWe.PZN
                                              ,SysExtWe.EXT_ARTIKEL_NR
                                              ,SysExtWe.EXT_ARTIKEL_BEZ
                                              ,SysExtWe.IDENT1
                                              ,SysExtWe.IDENT2
                                              ,SysExtWe.IDENT3
                                              ,SysExtWe.IDENT4
                                              ,SysExtWe.IDENT5
                                              ,SysExtWe.IDENT6
                                              ,SysExtWe.IDENT7
                                              ,SysExtWe.IDENT8
                                              ,SysExtWe.IDENT9
                                              ,SysExtWe.BESTELL_DATUM
                                              ,SysExtWe.BESTELLER
                                              ,SysExtWe.ORIGIN
                                              ,SysExtWe.LIEF_HEFT_ID
                                              ,SysExtWe.PARENT_UID
                                              ,SysExtWe.INT_LIEFERANT
                                              ,SysExtWe.EXT_LIEFERANT
                                              ,SysExtWe.PROCESSED_BY_WFSERVER
                                              ,SysExtWe.MANDNR
                                              ,SysExtWe.KANZLEI
                                              ,SysExtWe.BETRIEBNR
                                              ,SysExtWe.FIBU
                                              ,SysExtWe.WE_DATUM
	                                          ,SEW.EXT_WE_ID
                                              ,SysExtWe.WE_SCHEIN_NR           
                                              ,SysExtWe.DELETE_FLAG     
                                              ,SysExtWe.KONTENVORSCHLAG      
                                               FROM SYS_EXT_WE AS SysExtWe
                                               Left JOIN SYS_EXT_WE AS SEW ON SysExtWe.EXT_WE_ID = SEW.PARENT_UID WHERE SEW.EXT_WE_ID IS NULL AND SysExtWe.DELETE_FLAG <> 1";

                var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);

                using (var odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                        SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                        retValue.Add(sysExtWeInfo);
                    }
                }
                return retValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every row whose LIEF_HEFT_ID matches, as an array, including soft-deleted rows
        /// and rows that have children. Unlike the other readers, it maps columns inline from
        /// SELECT *. Several columns are cast without a DBNull check, so a NULL in EINLESE_DATUM,
        /// INT_LIEFERANT, BETRIEBNR, FIBU, PROCESSED_BY_WFSERVER, KANZLEI or MANDNR throws
        /// InvalidCastException and ends the whole read.
        /// </summary>
        public static SysExtWeInfo[] GetAllByHeftID(OdbcConnection _OdbcCon, string sHeftID)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            string sSelectCmd = @"SELECT * FROM SYS_EXT_WE WHERE LIEF_HEFT_ID = ?";

            var odbcCmd = new OdbcCommand(sSelectCmd, _OdbcCon);
            odbcCmd.Parameters.AddWithValue("", sHeftID);

            using (var odbcReader = odbcCmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    // The price and tax columns are read through their string form: a comma is
                    // replaced by a dot and the text is parsed with the invariant culture, so
                    // "19,5" and "19.5" both give 19.5 before the decimal is narrowed to double. A
                    // NULL price turns into an empty string, which Convert.ToDecimal rejects with
                    // an exception.
                    SysExtWeInfo sysExtWeInfo = new SysExtWeInfo()
                    {
                        EXT_WE_ID = odbcReader["EXT_WE_ID"].ToString(),
                        ID_CSV2ORDER = odbcReader["ID_CSV2ORDER"].ToString(),
                        EINLESE_DATUM = (DateTime)odbcReader["EINLESE_DATUM"],
                        EINLESER = odbcReader["EINLESER"] == DBNull.Value ? "" : odbcReader["EINLESER"].ToString(),
                        QUELLE = odbcReader["QUELLE"] == DBNull.Value ? "" : odbcReader["QUELLE"].ToString(),
                        INT_ARTIKEL_NR = odbcReader["INT_ARTIKEL_NR"] == DBNull.Value ? "" : odbcReader["INT_ARTIKEL_NR"].ToString(),
                        INT_ARTIKEL_BEZ = odbcReader["INT_ARTIKEL_BEZ"] == DBNull.Value ? "" : odbcReader["INT_ARTIKEL_BEZ"].ToString(),
                        MENGE = odbcReader["MENGE"] == DBNull.Value ? 0 : (double)odbcReader["MENGE"],
                        MENGE_ART = odbcReader["MENGE_ART"] == DBNull.Value ? "" : odbcReader["MENGE_ART"].ToString(),
                        NETTO_PREIS = (double)Convert.ToDecimal(odbcReader["NETTO_PREIS"].ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture),
                        BRUTTO_PREIS = (double)Convert.ToDecimal(odbcReader["BRUTTO_PREIS"].ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture),
                        MWST = (double)Convert.ToDecimal(odbcReader["MWST"].ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture),
                        EAN = odbcReader["EAN"].ToString(),
                        PZN = odbcReader["PZN"].ToString(),
                        EXT_ARTIKEL_BEZ = odbcReader["EXT_ARTIKEL_BEZ"].ToString(),
                        EXT_ARTIKEL_NR = odbcReader["EXT_ARTIKEL_NR"].ToString(),
                        IDENT1 = odbcReader["IDENT1"].ToString(),
                        IDENT2 = odbcReader["IDENT2"].ToString(),
                        IDENT3 = odbcReader["IDENT3"].ToString(),
                        IDENT4 = odbcReader["IDENT4"].ToString(),
                        IDENT5 = odbcReader["IDENT5"].ToString(),
                        IDENT6 = odbcReader["IDENT6"].ToString(),
                        IDENT7 = odbcReader["IDENT7"].ToString(),
                        IDENT8 = odbcReader["IDENT8"].ToString(),
                        IDENT9 = odbcReader["IDENT9"].ToString(),
                        BESTELLER = odbcReader["BESTELLER"].ToString(),
                        ORIGIN = odbcReader["ORIGIN"].ToString(),
                        LIEF_HEFT_ID = odbcReader["LIEF_HEFT_ID"].ToString(),
                        PARENT_UID = odbcReader["PARENT_UID"].ToString(),
                        INT_LIEFERANT = (long)odbcReader["INT_LIEFERANT"],
                        EXT_LIEFERANT = odbcReader["EXT_LIEFERANT"].ToString(),
                        BETRIEBNR = (int)odbcReader["BETRIEBNR"],
                        FIBU = (int)odbcReader["FIBU"],
                        PROCESSED_BY_WFSERVER = (int)odbcReader["PROCESSED_BY_WFSERVER"],
                        KANZLEI = (int)odbcReader["KANZLEI"],
                        MANDNR = (int)odbcReader["MANDNR"]
                    };
                    // The two dates are assigned only when they are not NULL, so a NULL leaves
                    // whatever value the newly constructed SysExtWeInfo already holds.
                    if (odbcReader["BESTELL_DATUM"] != DBNull.Value) sysExtWeInfo.BESTELL_DATUM = (DateTime)odbcReader["BESTELL_DATUM"];
                    if (odbcReader["WE_DATUM"] != DBNull.Value) sysExtWeInfo.WE_DATUM = (DateTime)odbcReader["WE_DATUM"];
                    sysExtWeInfo.WE_SCHEIN_NR = odbcReader["WE_SCHEIN_NR"] == DBNull.Value ? string.Empty : odbcReader["WE_SCHEIN_NR"].ToString();
                    sysExtWeInfo.DELETE_FLAG = odbcReader["DELETE_FLAG"] == DBNull.Value ? 0 : (int)odbcReader["DELETE_FLAG"];
                    sysExtWeInfo.KONTENVORSCHLAG = odbcReader["KONTENVORSCHLAG"] == DBNull.Value ? 0 : (long)odbcReader["KONTENVORSCHLAG"];
                    retValue.Add(sysExtWeInfo);
                }
            }

            return retValue.ToArray();
        }

        /// <summary>
        /// Rewrites every other column of the row with the object's EXT_WE_ID, as Modify does, but
        /// stores sDocUID in LIEF_HEFT_ID in place of the object's own value. Values are bound
        /// without conversion: null strings are not replaced with empty strings, and dates are not
        /// checked against 1900, so DateTime.MinValue is sent as a real date. The method opens the
        /// connection if needed and returns true whenever the statement runs.
        /// </summary>
        public static bool SaveAs(SysExtWeInfo _SysExtWeInfo, string sDocUID, OdbcConnection _OdbcCon)
        {
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            string sCommandString = @"UPDATE SYS_EXT_WE SET ID_CSV2ORDER=?, EINLESE_DATUM=?, EINLESER=?, QUELLE=?, INT_ARTIKEL_NR=?, INT_ARTIKEL_BEZ=?, MENGE=?, MENGE_ART=?, NETTO_PREIS=?, BRUTTO_PREIS=?, MWST=?, EAN=?, PZN=?, EXT_ARTIKEL_NR=?, EXT_ARTIKEL_BEZ=?, IDENT1=?, IDENT2=?, IDENT3=?, IDENT4=?, IDENT5=?, IDENT6=?, IDENT7=?, IDENT8=?, IDENT9=?, BESTELL_DATUM=?, BESTELLER=?, ORIGIN=?, LIEF_HEFT_ID=?, PARENT_UID=?, INT_LIEFERANT=?, EXT_LIEFERANT=?, PROCESSED_BY_WFSERVER=?, MANDNR=?, KANZLEI=?, BETRIEBNR=?, FIBU=?, WE_DATUM=?, WE_SCHEIN_NR = ?, DELETE_FLAG = ?, KONTENVORSCHLAG = ? WHERE EXT_WE_ID=?";

            var odbcCmd = new OdbcCommand(sCommandString, _OdbcCon);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.ID_CSV2ORDER);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EINLESE_DATUM);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EINLESER);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.QUELLE);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.INT_ARTIKEL_NR);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.INT_ARTIKEL_BEZ);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MENGE);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MENGE_ART);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.NETTO_PREIS);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BRUTTO_PREIS);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MWST);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EAN);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.PZN);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_ARTIKEL_NR);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_ARTIKEL_BEZ);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT1);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT2);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT3);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT4);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT5);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT6);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT7);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT8);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT9);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BESTELL_DATUM);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BESTELLER);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.ORIGIN);
            // LIEF_HEFT_ID is the 28th marker in the SET list, so sDocUID is bound in that
            // position. Moving this line would shift every later value into the wrong column.
            odbcCmd.Parameters.AddWithValue("", sDocUID);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.PARENT_UID);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.INT_LIEFERANT);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_LIEFERANT);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.PROCESSED_BY_WFSERVER);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MANDNR);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.KANZLEI);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BETRIEBNR);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.FIBU);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.WE_DATUM);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.WE_SCHEIN_NR);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.DELETE_FLAG);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.KONTENVORSCHLAG);
            odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_WE_ID);
            odbcCmd.ExecuteNonQuery();

            return true;
        }

        /// <summary>
        /// Sets PROCESSED_BY_WFSERVER to 1 or 0 for one row. Once it is 1, the row no longer
        /// appears in GetAllNotProcessedByWorkflowServer. The connection is not opened here, so the
        /// caller must pass an open one. An id that matches no row updates nothing and is still
        /// reported as success.
        /// </summary>
        public static BoolResult SetProcessedByWorkflowServer(string sWK_ID, bool bStatus, OdbcConnection con)
        {
            BoolResult bResult = new BoolResult(true, (string)null);

            try
            {
                string sCommandString = @"UPDATE SYS_EXT_WE SET PROCESSED_BY_WFSERVER=? where EXT_WE_ID=?";
                var odbcCmd = new OdbcCommand(sCommandString, con);
                odbcCmd.Parameters.AddWithValue("", bStatus ? 1 : 0);
                odbcCmd.Parameters.AddWithValue("", sWK_ID);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // The catch sets Result to false and fills Error.
                bResult.Result = false;
                bResult.Error = new CManageError("Fehler beim Aktualisieren der ");
            }
            return bResult;
        }

        /// <summary>
        /// Copies one row into SYS_EXT_WE_ARC, with sDocUID as DOC_UID and sArcUID as DOC_UID_ARC.
        /// It first deletes any archive row with the same EXT_WE_ID, so repeated calls leave a
        /// single archived copy. The live row in SYS_EXT_WE is not touched. Every exception,
        /// including a failure to open, becomes false. If the INSERT fails after the DELETE has
        /// run, the earlier archived copy stays deleted.
        /// </summary>
        public static bool SaveToArc(SysExtWeInfo _SysExtWeInfo, string sDocUID, string sArcUID, OdbcConnection _OdbcCon)
        {
            try
            {
                if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

                string sCommandString = @"DELETE FROM SYS_EXT_WE_ARC WHERE EXT_WE_ID=?";
                var odbcCmd = new OdbcCommand(sCommandString, _OdbcCon);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_WE_ID);
                odbcCmd.ExecuteNonQuery();

                // The archive insert binds 42 values in column order. sDocUID and sArcUID fill the
                // 29th and 30th markers, and the object's LIEF_HEFT_ID is not stored anywhere.
                // Dates and strings are bound as they are, without the 1900 cutoff or empty-string
                // replacement that WriteToDB applies.
                sCommandString = @"INSERT INTO SYS_EXT_WE_ARC (EXT_WE_ID, ID_CSV2ORDER, EINLESE_DATUM, EINLESER, QUELLE, INT_ARTIKEL_NR, INT_ARTIKEL_BEZ, MENGE, MENGE_ART, NETTO_PREIS, BRUTTO_PREIS, MWST, EAN, PZN, EXT_ARTIKEL_NR, EXT_ARTIKEL_BEZ, IDENT1, IDENT2, IDENT3, IDENT4, IDENT5, IDENT6, IDENT7, IDENT8, IDENT9, BESTELL_DATUM, BESTELLER, ORIGIN, DOC_UID, DOC_UID_ARC, PARENT_UID, INT_LIEFERANT, EXT_LIEFERANT, PROCESSED_BY_WFSERVER, MANDNR, KANZLEI, BETRIEBNR, FIBU, WE_DATUM, WE_SCHEIN_NR, DELETE_FLAG, KONTENVORSCHLAG) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                odbcCmd = new OdbcCommand(sCommandString, _OdbcCon);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_WE_ID);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.ID_CSV2ORDER);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EINLESE_DATUM);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EINLESER);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.QUELLE);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.INT_ARTIKEL_NR);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.INT_ARTIKEL_BEZ);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MENGE);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MENGE_ART);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.NETTO_PREIS);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BRUTTO_PREIS);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MWST);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EAN);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.PZN);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_ARTIKEL_NR);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_ARTIKEL_BEZ);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT1);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT2);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT3);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT4);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT5);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT6);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT7);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT8);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.IDENT9);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BESTELL_DATUM);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BESTELLER);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.ORIGIN);
                odbcCmd.Parameters.AddWithValue("", sDocUID);
                odbcCmd.Parameters.AddWithValue("", sArcUID);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.PARENT_UID);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.INT_LIEFERANT);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.EXT_LIEFERANT);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.PROCESSED_BY_WFSERVER);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.MANDNR);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.KANZLEI);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.BETRIEBNR);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.FIBU);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.WE_DATUM);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.WE_SCHEIN_NR);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.DELETE_FLAG);
                odbcCmd.Parameters.AddWithValue("", _SysExtWeInfo.KONTENVORSCHLAG);
                odbcCmd.ExecuteNonQuery();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every archived row whose DOC_UID_ARC equals sArcUID. Result is set to true up
        /// front and lowered to false whenever a row fails to map. That row is skipped and the
        /// remaining rows are still read, so a partial array can come back with Result false.
        /// Errors from opening the connection or running the query are not caught: they propagate
        /// and leave Result true.
        /// </summary>
        public static SysExtWeInfo[] LoadFromArc(string sArcUID, OdbcConnection OdbcCon, ref bool Result)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            OdbcCommand odbcCmd = new OdbcCommand(@"SELECT * FROM SYS_EXT_WE_ARC WHERE DOC_UID_ARC = ?", OdbcCon);
            odbcCmd.Parameters.AddWithValue("", sArcUID);
            Result = true;
            if (OdbcCon.State != ConnectionState.Open) OdbcCon.Open();

            using (var odbcReader = odbcCmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    try
                    {
                        SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                        // The archive table stores DOC_UID where the live table has LIEF_HEFT_ID.
                        sysExtWeInfo.EXT_WE_ID = odbcReader["EXT_WE_ID"] == DBNull.Value ? string.Empty : odbcReader["EXT_WE_ID"].ToString();
                        sysExtWeInfo.LIEF_HEFT_ID = odbcReader["DOC_UID"] == DBNull.Value ? string.Empty : odbcReader["DOC_UID"].ToString();
                        sysExtWeInfo.PROCESSED_BY_WFSERVER = odbcReader["PROCESSED_BY_WFSERVER"] == DBNull.Value ? 0 : (int)odbcReader["PROCESSED_BY_WFSERVER"];
                        SetOrderInfoBasePropsFromReader(odbcReader, sysExtWeInfo);
                        retValue.Add(sysExtWeInfo);
                    }
                    catch (Exception)
                    {
                        Result = false;
                    }
                }
                return retValue.ToArray();
            }
        }

        /// <summary>
        /// Fills every field except EXT_WE_ID, LIEF_HEFT_ID and PROCESSED_BY_WFSERVER from the
        /// current reader row, which the callers set themselves. It looks columns up by name, so it
        /// works with any select list that contains these columns under these names. NULL strings
        /// become string.Empty, NULL numbers 0 and NULL dates DateTime.MinValue. The (int) and
        /// (long) casts are unboxings, which succeed only when the driver returns exactly Int32 or
        /// Int64.
        /// </summary>
        public static void SetOrderInfoBasePropsFromReader(OdbcDataReader _OdbcReader, SysExtWeInfoBase _SysExtWeInfoBase)
        {
            _SysExtWeInfoBase.ID_CSV2ORDER = _OdbcReader["ID_CSV2ORDER"] == DBNull.Value ? string.Empty : _OdbcReader["ID_CSV2ORDER"].ToString();
            _SysExtWeInfoBase.EINLESE_DATUM = _OdbcReader["EINLESE_DATUM"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(_OdbcReader["EINLESE_DATUM"].ToString());
            _SysExtWeInfoBase.EINLESER = _OdbcReader["EINLESER"] == DBNull.Value ? string.Empty : _OdbcReader["EINLESER"].ToString();
            _SysExtWeInfoBase.QUELLE = _OdbcReader["QUELLE"] == DBNull.Value ? string.Empty : _OdbcReader["QUELLE"].ToString();
            _SysExtWeInfoBase.INT_ARTIKEL_NR = _OdbcReader["INT_ARTIKEL_NR"] == DBNull.Value ? string.Empty : _OdbcReader["INT_ARTIKEL_NR"].ToString();
            _SysExtWeInfoBase.INT_ARTIKEL_BEZ = _OdbcReader["INT_ARTIKEL_BEZ"] == DBNull.Value ? string.Empty : _OdbcReader["INT_ARTIKEL_BEZ"].ToString();
            _SysExtWeInfoBase.MENGE = CDbFunctions.ConvertDBValueSafe<double>(_OdbcReader["MENGE"], 0, true);
            _SysExtWeInfoBase.MENGE_ART = _OdbcReader["MENGE_ART"] == DBNull.Value ? string.Empty : _OdbcReader["MENGE_ART"].ToString();
            _SysExtWeInfoBase.NETTO_PREIS = _OdbcReader["NETTO_PREIS"] == DBNull.Value ? 0 : Convert.ToDouble(_OdbcReader["NETTO_PREIS"].ToString());
            _SysExtWeInfoBase.BRUTTO_PREIS = _OdbcReader["BRUTTO_PREIS"] == DBNull.Value ? 0 : Convert.ToDouble(_OdbcReader["BRUTTO_PREIS"].ToString());
            _SysExtWeInfoBase.MWST = _OdbcReader["MWST"] == DBNull.Value ? 0 : Convert.ToDouble(_OdbcReader["MWST"].ToString());
            _SysExtWeInfoBase.EAN = _OdbcReader["EAN"] == DBNull.Value ? string.Empty : _OdbcReader["EAN"].ToString();
            _SysExtWeInfoBase.PZN = _OdbcReader["PZN"] == DBNull.Value ? string.Empty : _OdbcReader["PZN"].ToString();
            _SysExtWeInfoBase.EXT_ARTIKEL_BEZ = _OdbcReader["EXT_ARTIKEL_BEZ"] == DBNull.Value ? string.Empty : _OdbcReader["EXT_ARTIKEL_BEZ"].ToString();
            _SysExtWeInfoBase.EXT_ARTIKEL_NR = _OdbcReader["EXT_ARTIKEL_NR"] == DBNull.Value ? string.Empty : _OdbcReader["EXT_ARTIKEL_NR"].ToString();
            _SysExtWeInfoBase.IDENT1 = _OdbcReader["IDENT1"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT1"].ToString();
            _SysExtWeInfoBase.IDENT2 = _OdbcReader["IDENT2"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT2"].ToString();
            _SysExtWeInfoBase.IDENT3 = _OdbcReader["IDENT3"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT3"].ToString();
            _SysExtWeInfoBase.IDENT4 = _OdbcReader["IDENT4"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT4"].ToString();
            _SysExtWeInfoBase.IDENT5 = _OdbcReader["IDENT5"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT5"].ToString();
            _SysExtWeInfoBase.IDENT6 = _OdbcReader["IDENT6"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT6"].ToString();
            _SysExtWeInfoBase.IDENT7 = _OdbcReader["IDENT7"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT7"].ToString();
            _SysExtWeInfoBase.IDENT8 = _OdbcReader["IDENT8"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT8"].ToString();
            _SysExtWeInfoBase.IDENT9 = _OdbcReader["IDENT9"] == DBNull.Value ? string.Empty : _OdbcReader["IDENT9"].ToString();
            _SysExtWeInfoBase.BESTELL_DATUM = CDbFunctions.ConvertDBValueSafe<DateTime>(_OdbcReader["BESTELL_DATUM"], DateTime.MinValue, true);
            _SysExtWeInfoBase.BESTELLER = _OdbcReader["BESTELLER"] == DBNull.Value ? string.Empty : _OdbcReader["BESTELLER"].ToString();
            _SysExtWeInfoBase.ORIGIN = _OdbcReader["ORIGIN"] == DBNull.Value ? string.Empty : _OdbcReader["ORIGIN"].ToString();
            _SysExtWeInfoBase.PARENT_UID = _OdbcReader["PARENT_UID"] == DBNull.Value ? string.Empty : _OdbcReader["PARENT_UID"].ToString();
            // INT_LIEFERANT has no NULL check. A NULL, or an integer column of a different width,
            // makes this unbox throw InvalidCastException and aborts the calling read.
            _SysExtWeInfoBase.INT_LIEFERANT = (long)_OdbcReader["INT_LIEFERANT"];
            _SysExtWeInfoBase.EXT_LIEFERANT = _OdbcReader["EXT_LIEFERANT"] == DBNull.Value ? string.Empty : _OdbcReader["EXT_LIEFERANT"].ToString();
            _SysExtWeInfoBase.FIBU = _OdbcReader["FIBU"] == DBNull.Value ? 0 : (int)_OdbcReader["FIBU"];
            _SysExtWeInfoBase.MANDNR = _OdbcReader["MANDNR"] == DBNull.Value ? 0 : (int)_OdbcReader["MANDNR"];
            _SysExtWeInfoBase.BETRIEBNR = _OdbcReader["BETRIEBNR"] == DBNull.Value ? 0 : (int)_OdbcReader["BETRIEBNR"];
            _SysExtWeInfoBase.KANZLEI = _OdbcReader["KANZLEI"] == DBNull.Value ? 0 : (int)_OdbcReader["KANZLEI"];
            _SysExtWeInfoBase.WE_DATUM = _OdbcReader["WE_DATUM"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(_OdbcReader["WE_DATUM"].ToString());
            _SysExtWeInfoBase.WE_SCHEIN_NR = _OdbcReader["WE_SCHEIN_NR"] == DBNull.Value ? string.Empty : _OdbcReader["WE_SCHEIN_NR"].ToString();
            _SysExtWeInfoBase.DELETE_FLAG = _OdbcReader["DELETE_FLAG"] == DBNull.Value ? 0 : (int)_OdbcReader["DELETE_FLAG"];
            _SysExtWeInfoBase.KONTENVORSCHLAG = _OdbcReader["KONTENVORSCHLAG"] == DBNull.Value ? 0 : (long)_OdbcReader["KONTENVORSCHLAG"];
        }

        /// <summary>
        /// Maps a live SYS_EXT_WE row. It sets the three fields the base mapper leaves out and
        /// passes the object on to SetOrderInfoBasePropsFromReader for all other columns, which
        /// compiles because SysExtWeInfo is a SysExtWeInfoBase. Most read methods in this class
        /// call it once per row on a fresh object.
        /// </summary>
        public static void SetOrderInfoPropsFromReader(OdbcDataReader _OdbcReader, SysExtWeInfo _SysExtWeInfoBase)
        {
            _SysExtWeInfoBase.EXT_WE_ID = _OdbcReader["EXT_WE_ID"] == DBNull.Value ? string.Empty : _OdbcReader["EXT_WE_ID"].ToString();
            _SysExtWeInfoBase.LIEF_HEFT_ID = _OdbcReader["LIEF_HEFT_ID"] == DBNull.Value ? string.Empty : _OdbcReader["LIEF_HEFT_ID"].ToString();
            _SysExtWeInfoBase.PROCESSED_BY_WFSERVER = _OdbcReader["PROCESSED_BY_WFSERVER"] == DBNull.Value ? 0 : (int)_OdbcReader["PROCESSED_BY_WFSERVER"];
            SetOrderInfoBasePropsFromReader(_OdbcReader, _SysExtWeInfoBase);
        }

        /// <summary>
        /// Lists the leaf rows whose ORIGIN contains sSearchstring anywhere, with no filter on
        /// DELETE_FLAG or on scope. The search text is wrapped in % on both sides, so "abc" becomes
        /// "%abc%". Any % or _ inside it is not escaped and acts as a LIKE wildcard. An empty
        /// search string matches every non-NULL ORIGIN.
        /// </summary>
        public static List<SysExtWeInfo> GetAllByOrigin(string sSearchstring, OdbcConnection odbcCon)
        {
            List<SysExtWeInfo> retValue = new List<SysExtWeInfo>();
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();

            string sSelectCmd = @"SELECT SysExtWe.EXT_WE_ID
                                              ,SysExtWe.ID_CSV2ORDER
                                              ,SysExtWe.EINLESE_DATUM
                                              ,SysExtWe.EINLESER
                                              ,SysExtWe.QUELLE
                                              ,SysExtWe.INT_ARTIKEL_NR
                                              ,SysExtWe.INT_ARTIKEL_BEZ
                                              ,SysExtWe.MENGE
                                              ,SysExtWe.MENGE_ART
                                              ,SysExtWe.NETTO_PREIS
                                              ,SysExtWe.BRUTTO_PREIS
                                              ,SysExtWe.MWST
                                              ,SysExtWe.EAN
                                              ,SysExtWe.PZN
                                              ,SysExtWe.EXT_ARTIKEL_NR
                                              ,SysExtWe.EXT_ARTIKEL_BEZ
                                              ,SysExtWe.IDENT1
                                              ,SysExtWe.IDENT2
                                              ,SysExtWe.IDENT3
                                              ,SysExtWe.IDENT4
                                              ,SysExtWe.IDENT5
                                              ,SysExtWe.IDENT6
                                              ,SysExtWe.IDENT7
                                              ,SysExtWe.IDENT8
                                              ,SysExtWe.IDENT9
                                              ,SysExtWe.BESTELL_DATUM
                                              ,SysExtWe.BESTELLER
                                              ,SysExtWe.ORIGIN
                                              ,SysExtWe.LIEF_HEFT_ID
                                              ,SysExtWe.PARENT_UID
                                              ,SysExtWe.INT_LIEFERANT
                                              ,SysExtWe.EXT_LIEFERANT
                                              ,SysExtWe.PROCESSED_BY_WFSERVER
                                              ,SysExtWe.MANDNR
                                              ,SysExtWe.KANZLEI
                                              ,SysExtWe.BETRIEBNR
                                              ,SysExtWe.FIBU
                                              ,SysExtWe.WE_DATUM
	                                          ,SEW.EXT_WE_ID
                                              ,SysExtWe.WE_SCHEIN_NR
                                              ,SysExtWe.DELETE_FLAG
                                              ,SysExtWe.KONTENVORSCHLAG
                                               FROM SYS_EXT_WE AS SysExtWe
                                               Left JOIN SYS_EXT_WE AS SEW ON SysExtWe.EXT_WE_ID = SEW.PARENT_UID WHERE SEW.EXT_WE_ID IS NULL AND SysExtWe.ORIGIN like ?";

            var odbcCmd = new OdbcCommand(sSelectCmd, odbcCon);
            odbcCmd.Parameters.AddWithValue("", "%" + sSearchstring + "%");

            using (var odbcReader = odbcCmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    SysExtWeInfo sysExtWeInfo = new SysExtWeInfo();
                    SetOrderInfoPropsFromReader(odbcReader, sysExtWeInfo);
                    retValue.Add(sysExtWeInfo);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Stores the object as a new row, replacing any existing row with the same EXT_WE_ID by
        /// deleting it first. Both commands are built before either runs, then the DELETE executes
        /// before the INSERT. Null strings become empty strings, and dates before 1900 become NULL,
        /// as in Modify. A failure to open the connection happens outside the try and throws. Any
        /// exception during the statements returns false, and if the INSERT fails after the DELETE
        /// has run, the old row stays deleted.
        /// </summary>
        public static bool WriteToDB(SysExtWeInfo _SysExtWeInfo, OdbcConnection _OdbcCon)
        {
            bool bResult = true;
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();
            try
            {
                OdbcCommand odbcCmd = new OdbcCommand("DELETE FROM SYS_EXT_WE WHERE EXT_WE_ID=?", _OdbcCon);
                odbcCmd.Parameters.AddWithValue("EXT_WE_ID", _SysExtWeInfo.EXT_WE_ID);

                OdbcCommand odbcCmdIns = new OdbcCommand(@"INSERT INTO SYS_EXT_WE (EXT_WE_ID,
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
                                                               PROCESSED_BY_WFSERVER,
                                                               MANDNR,
                                                               KANZLEI,
                                                               BETRIEBNR,
                                                               FIBU,
                                                               WE_DATUM,
                                                               WE_SCHEIN_NR,
                                                               DELETE_FLAG,
                                                               KONTENVORSCHLAG)
                                                               VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _OdbcCon);

                // Values bind by position in the order of the column list above.
                // GetAllOdbcParameters produces its parameters in this same order, so the two must
                // be changed together.
                odbcCmdIns.Parameters.AddWithValue("EXT_WE_ID", _SysExtWeInfo.EXT_WE_ID);
                odbcCmdIns.Parameters.AddWithValue("ID_CSV2ORDER", _SysExtWeInfo.ID_CSV2ORDER ?? "");
                odbcCmdIns.Parameters.AddWithValue("EINLESE_DATUM", _SysExtWeInfo.EINLESE_DATUM);
                odbcCmdIns.Parameters.AddWithValue("EINLESER", _SysExtWeInfo.EINLESER ?? "");
                odbcCmdIns.Parameters.AddWithValue("QUELLE", _SysExtWeInfo.QUELLE ?? "");
                odbcCmdIns.Parameters.AddWithValue("INT_ARTIKEL_NR", _SysExtWeInfo.INT_ARTIKEL_NR ?? "");
                odbcCmdIns.Parameters.AddWithValue("INT_ARTIKEL_BEZ", _SysExtWeInfo.INT_ARTIKEL_BEZ ?? "");
                odbcCmdIns.Parameters.AddWithValue("MENGE", _SysExtWeInfo.MENGE);
                odbcCmdIns.Parameters.AddWithValue("MENGE_ART", _SysExtWeInfo.MENGE_ART ?? "");
                odbcCmdIns.Parameters.AddWithValue("NETTO_PREIS", _SysExtWeInfo.NETTO_PREIS);
                odbcCmdIns.Parameters.AddWithValue("BRUTTO_PREIS", _SysExtWeInfo.BRUTTO_PREIS);
                odbcCmdIns.Parameters.AddWithValue("MWST", _SysExtWeInfo.MWST);
                odbcCmdIns.Parameters.AddWithValue("EAN", _SysExtWeInfo.EAN ?? "");
                odbcCmdIns.Parameters.AddWithValue("PZN", _SysExtWeInfo.PZN ?? "");
                odbcCmdIns.Parameters.AddWithValue("EXT_ARTIKEL_NR", _SysExtWeInfo.EXT_ARTIKEL_NR ?? "");
                odbcCmdIns.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", _SysExtWeInfo.EXT_ARTIKEL_BEZ ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT1", _SysExtWeInfo.IDENT1 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT2", _SysExtWeInfo.IDENT2 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT3", _SysExtWeInfo.IDENT3 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT4", _SysExtWeInfo.IDENT4 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT5", _SysExtWeInfo.IDENT5 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT6", _SysExtWeInfo.IDENT6 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT7", _SysExtWeInfo.IDENT7 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT8", _SysExtWeInfo.IDENT8 ?? "");
                odbcCmdIns.Parameters.AddWithValue("IDENT9", _SysExtWeInfo.IDENT9 ?? "");
                // Same 1900 cutoff as in Modify. A BESTELL_DATUM of DateTime.MinValue, year 1, is
                // written as NULL.
                if (_SysExtWeInfo.BESTELL_DATUM < new DateTime(1900, 1, 1))
                {
                    odbcCmdIns.Parameters.AddWithValue("BESTELL_DATUM", DBNull.Value);
                }
                else
                {
                    odbcCmdIns.Parameters.AddWithValue("BESTELL_DATUM", _SysExtWeInfo.BESTELL_DATUM);
                }
                odbcCmdIns.Parameters.AddWithValue("BESTELLER", _SysExtWeInfo.BESTELLER ?? "");
                odbcCmdIns.Parameters.AddWithValue("ORIGIN", _SysExtWeInfo.ORIGIN ?? "");
                odbcCmdIns.Parameters.AddWithValue("LIEF_HEFT_ID", _SysExtWeInfo.LIEF_HEFT_ID ?? "");
                odbcCmdIns.Parameters.AddWithValue("PARENT_UID", _SysExtWeInfo.PARENT_UID ?? "");
                odbcCmdIns.Parameters.AddWithValue("INT_LIEFERANT", _SysExtWeInfo.INT_LIEFERANT);
                odbcCmdIns.Parameters.AddWithValue("EXT_LIEFERANT", _SysExtWeInfo.EXT_LIEFERANT ?? "");
                odbcCmdIns.Parameters.AddWithValue("PROCESSED_BY_WFSERVER", _SysExtWeInfo.PROCESSED_BY_WFSERVER);
                odbcCmdIns.Parameters.AddWithValue("MANDNR", _SysExtWeInfo.MANDNR);
                odbcCmdIns.Parameters.AddWithValue("KANZLEI", _SysExtWeInfo.KANZLEI);
                odbcCmdIns.Parameters.AddWithValue("BETRIEBNR", _SysExtWeInfo.BETRIEBNR);
                odbcCmdIns.Parameters.AddWithValue("FIBU", _SysExtWeInfo.FIBU);
                if (_SysExtWeInfo.WE_DATUM < new DateTime(1900, 1, 1))
                {
                    odbcCmdIns.Parameters.AddWithValue("WE_DATUM", DBNull.Value);
                }
                else
                {
                    odbcCmdIns.Parameters.AddWithValue("WE_DATUM", _SysExtWeInfo.WE_DATUM);
                }
                odbcCmdIns.Parameters.AddWithValue("WE_SCHEIN_NR", _SysExtWeInfo.WE_SCHEIN_NR ?? "");
                odbcCmdIns.Parameters.AddWithValue("DELETE_FLAG", _SysExtWeInfo.DELETE_FLAG);
                odbcCmdIns.Parameters.AddWithValue("KONTENVORSCHLAG", _SysExtWeInfo.KONTENVORSCHLAG);

                odbcCmd.ExecuteNonQuery();
                odbcCmdIns.ExecuteNonQuery();
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Builds one named OdbcParameter per column, 41 in all, in the order of WriteToDB's INSERT
        /// column list. The order only matters when the array is bound to positional markers, whose
        /// columns must then appear in the same order. Values go in as they are: null strings stay
        /// null, and a date becomes DBNull only when it equals DateTime.MinValue exactly. This is
        /// narrower than the before-1900 cutoff used by WriteToDB and Modify.
        /// </summary>
        public static System.Data.Odbc.OdbcParameter[] GetAllOdbcParameters(SysExtWeInfo _SysExtWeInfo)
        {
            List<OdbcParameter> retValue = new List<OdbcParameter>();
            retValue.Add(new OdbcParameter("EXT_WE_ID", _SysExtWeInfo.EXT_WE_ID));
            retValue.Add(new OdbcParameter("ID_CSV2ORDER", _SysExtWeInfo.ID_CSV2ORDER));
            // The DateTime is boxed into an object so that the same variable can later hold
            // DBNull.Value. The cast back to DateTime happens before any reassignment, so it
            // always sees a DateTime.
            object dateValue = _SysExtWeInfo.EINLESE_DATUM;
            if ((DateTime)dateValue == DateTime.MinValue) dateValue = DBNull.Value;
            retValue.Add(new OdbcParameter("EINLESE_DATUM", dateValue));
            retValue.Add(new OdbcParameter("EINLESER", _SysExtWeInfo.EINLESER));
            retValue.Add(new OdbcParameter("QUELLE", _SysExtWeInfo.QUELLE));
            retValue.Add(new OdbcParameter("INT_ARTIKEL_NR", _SysExtWeInfo.INT_ARTIKEL_NR));
            retValue.Add(new OdbcParameter("INT_ARTIKEL_BEZ", _SysExtWeInfo.INT_ARTIKEL_BEZ));
            retValue.Add(new OdbcParameter("MENGE", _SysExtWeInfo.MENGE));
            retValue.Add(new OdbcParameter("MENGE_ART", _SysExtWeInfo.MENGE_ART));
            retValue.Add(new OdbcParameter("NETTO_PREIS", _SysExtWeInfo.NETTO_PREIS));
            retValue.Add(new OdbcParameter("BRUTTO_PREIS", _SysExtWeInfo.BRUTTO_PREIS));
            retValue.Add(new OdbcParameter("MWST", _SysExtWeInfo.MWST));
            retValue.Add(new OdbcParameter("EAN", _SysExtWeInfo.EAN));
            retValue.Add(new OdbcParameter("PZN", _SysExtWeInfo.PZN));
            retValue.Add(new OdbcParameter("EXT_ARTIKEL_NR", _SysExtWeInfo.EXT_ARTIKEL_NR));
            retValue.Add(new OdbcParameter("EXT_ARTIKEL_BEZ", _SysExtWeInfo.EXT_ARTIKEL_BEZ));
            retValue.Add(new OdbcParameter("IDENT1", _SysExtWeInfo.IDENT1));
            retValue.Add(new OdbcParameter("IDENT2", _SysExtWeInfo.IDENT2));
            retValue.Add(new OdbcParameter("IDENT3", _SysExtWeInfo.IDENT3));
            retValue.Add(new OdbcParameter("IDENT4", _SysExtWeInfo.IDENT4));
            retValue.Add(new OdbcParameter("IDENT5", _SysExtWeInfo.IDENT5));
            retValue.Add(new OdbcParameter("IDENT6", _SysExtWeInfo.IDENT6));
            retValue.Add(new OdbcParameter("IDENT7", _SysExtWeInfo.IDENT7));
            retValue.Add(new OdbcParameter("IDENT8", _SysExtWeInfo.IDENT8));
            retValue.Add(new OdbcParameter("IDENT9", _SysExtWeInfo.IDENT9));
            object dateValue1 = _SysExtWeInfo.BESTELL_DATUM;
            if ((DateTime)dateValue1 == DateTime.MinValue) dateValue1 = DBNull.Value;
            retValue.Add(new OdbcParameter("BESTELL_DATUM", dateValue1));
            retValue.Add(new OdbcParameter("BESTELLER", _SysExtWeInfo.BESTELLER));
            retValue.Add(new OdbcParameter("ORIGIN", _SysExtWeInfo.ORIGIN));
            retValue.Add(new OdbcParameter("LIEF_HEFT_ID", _SysExtWeInfo.LIEF_HEFT_ID));
            retValue.Add(new OdbcParameter("PARENT_UID", _SysExtWeInfo.PARENT_UID));
            retValue.Add(new OdbcParameter("INT_LIEFERANT", _SysExtWeInfo.INT_LIEFERANT));
            retValue.Add(new OdbcParameter("EXT_LIEFERANT", _SysExtWeInfo.EXT_LIEFERANT));
            retValue.Add(new OdbcParameter("PROCESSED_BY_WFSERVER", _SysExtWeInfo.PROCESSED_BY_WFSERVER));
            retValue.Add(new OdbcParameter("MANDNR", _SysExtWeInfo.MANDNR));
            retValue.Add(new OdbcParameter("KANZLEI", _SysExtWeInfo.KANZLEI));
            retValue.Add(new OdbcParameter("BETRIEBNR", _SysExtWeInfo.BETRIEBNR));
            retValue.Add(new OdbcParameter("FIBU", _SysExtWeInfo.FIBU));
            object dateValue2 = _SysExtWeInfo.WE_DATUM;
            if ((DateTime)dateValue2 == DateTime.MinValue) dateValue2 = DBNull.Value;
            retValue.Add(new OdbcParameter("WE_DATUM", dateValue2));
            retValue.Add(new OdbcParameter("WE_SCHEIN_NR", _SysExtWeInfo.WE_SCHEIN_NR));
            retValue.Add(new OdbcParameter("DELETE_FLAG", _SysExtWeInfo.DELETE_FLAG));
            retValue.Add(new OdbcParameter("KONTENVORSCHLAG", _SysExtWeInfo.KONTENVORSCHLAG));
            return retValue.ToArray();
        }

        /// <summary>
        /// Joins 37 fields of the object into one string in the fixed order written here, with a
        /// semicolon between fields and none after the last one. A null string field adds nothing
        /// between its separators. Dates and numbers use their current-culture ToString forms, so a
        /// price of 12.5 is written as 12,5 under a German culture, and parsing the fields back
        /// requires that same culture.
        /// </summary>
        public static string BuildOriginField(SysExtWeInfo _SysExtWeInfo)
        {
            string sReturn = _SysExtWeInfo.BESTELLER + ";";
            sReturn += _SysExtWeInfo.BESTELL_DATUM.ToString() + ";";
            sReturn += _SysExtWeInfo.BRUTTO_PREIS.ToString() + ";";
            sReturn += _SysExtWeInfo.QUELLE + ";";
            sReturn += _SysExtWeInfo.EAN + ";";
            sReturn += _SysExtWeInfo.EINLESER + ";";
            sReturn += _SysExtWeInfo.EINLESE_DATUM.ToString() + ";";
            sReturn += _SysExtWeInfo.PZN + ";";
            sReturn += _SysExtWeInfo.EXT_WE_ID + ";";
            sReturn += _SysExtWeInfo.PARENT_UID + ";";
            sReturn += _SysExtWeInfo.NETTO_PREIS.ToString() + ";";
            sReturn += _SysExtWeInfo.MWST.ToString() + ";";
            sReturn += _SysExtWeInfo.MENGE.ToString() + ";";
            sReturn += _SysExtWeInfo.MENGE_ART + ";";
            sReturn += _SysExtWeInfo.LIEF_HEFT_ID + ";";
            sReturn += _SysExtWeInfo.EXT_ARTIKEL_BEZ + ";";
            sReturn += _SysExtWeInfo.EXT_ARTIKEL_NR + ";";
            sReturn += _SysExtWeInfo.EXT_LIEFERANT + ";";
            sReturn += _SysExtWeInfo.INT_ARTIKEL_BEZ + ";";
            sReturn += _SysExtWeInfo.INT_ARTIKEL_NR + ";";
            sReturn += _SysExtWeInfo.INT_LIEFERANT.ToString() + ";";
            sReturn += _SysExtWeInfo.FIBU.ToString() + ";";
            sReturn += _SysExtWeInfo.MANDNR.ToString() + ";";
            sReturn += _SysExtWeInfo.BETRIEBNR.ToString() + ";";
            sReturn += _SysExtWeInfo.KANZLEI.ToString() + ";";
            sReturn += _SysExtWeInfo.PROCESSED_BY_WFSERVER.ToString() + ";";
            sReturn += _SysExtWeInfo.ID_CSV2ORDER + ";";
            sReturn += _SysExtWeInfo.IDENT1 + ";";
            sReturn += _SysExtWeInfo.IDENT2 + ";";
            sReturn += _SysExtWeInfo.IDENT3 + ";";
            sReturn += _SysExtWeInfo.IDENT4 + ";";
            sReturn += _SysExtWeInfo.IDENT5 + ";";
            sReturn += _SysExtWeInfo.IDENT6 + ";";
            sReturn += _SysExtWeInfo.IDENT7 + ";";
            sReturn += _SysExtWeInfo.IDENT8 + ";";
            sReturn += _SysExtWeInfo.IDENT9 + ";";
            sReturn += _SysExtWeInfo.KONTENVORSCHLAG.ToString();
            return sReturn;
        }

        /// <summary>
        /// Finds the earliest BESTELL_DATUM among rows whose INT_LIEFERANT equals lnKreditor and
        /// that have no SYS_BU_WK entry, no child rows and a DELETE_FLAG other than 1.
        /// ExecuteScalar takes the first column of the first row, and the ascending ORDER BY makes
        /// that the smallest date. When no row matches, 1 January 1900 is returned.
        /// </summary>
        public static DateTime GetSmallestUnlinkedDateForKreditor(long lnKreditor, OdbcConnection _OdbcCon)
        {
            DateTime dateReturn = new DateTime(1900, 1, 1, 0, 0, 0);
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            // The derived table takes distinct SYS_BU_WK rows, and the left join with UID_WK IS
            // NULL keeps only rows that no SYS_BU_WK entry points to. The second self-join removes
            // rows that have been split. Rows with a NULL BESTELL_DATUM are excluded, so they
            // cannot sort first and come back as the result.
            OdbcCommand odbcCmd = new OdbcCommand(@"select SYS_EXT_WE.BESTELL_DATUM
                                    from SYS_EXT_WE left join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE from SYS_BU_WK) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID)
                                    left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID WHERE BU_WK.UID_WK is null AND SEW.EXT_WE_ID IS NULL AND SYS_EXT_WE.INT_LIEFERANT = ? AND SYS_EXT_WE.DELETE_FLAG <> 1 AND SYS_EXT_WE.BESTELL_DATUM is not null ORDER BY SYS_EXT_WE.BESTELL_DATUM ASC", _OdbcCon);
            odbcCmd.Parameters.AddWithValue("LiefNr", lnKreditor);

            // ExecuteScalar runs outside the try, so query errors propagate to the caller. Only
            // the conversion is guarded, and if it fails the 1900 default is returned without any
            // signal.
            object objResult = odbcCmd.ExecuteScalar();
            try
            {
                if (objResult != null)
                {
                    dateReturn = Convert.ToDateTime(objResult);
                }
            }
            catch { }
            return dateReturn;
        }

        /// <summary>
        /// Runs the same query as GetSmallestUnlinkedDateForKreditor without the INT_LIEFERANT
        /// filter. It returns the earliest unlinked, unsplit, not soft-deleted BESTELL_DATUM in the
        /// whole table, or 1 January 1900 when there is none. Query errors propagate, and only a
        /// conversion failure falls back to the default.
        /// </summary>
        public static DateTime GetSmallestUnlinkedDateForAll(OdbcConnection _OdbcCon)
        {
            DateTime dateReturn = new DateTime(1900, 1, 1, 0, 0, 0);
            if (_OdbcCon.State != ConnectionState.Open) _OdbcCon.Open();

            OdbcCommand odbcCmd = new OdbcCommand(@"select SYS_EXT_WE.BESTELL_DATUM
                                    from SYS_EXT_WE left join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE from SYS_BU_WK) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID)
                                    left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID WHERE BU_WK.UID_WK is null AND SEW.EXT_WE_ID IS NULL AND SYS_EXT_WE.DELETE_FLAG <> 1 AND SYS_EXT_WE.BESTELL_DATUM is not null ORDER BY SYS_EXT_WE.BESTELL_DATUM ASC", _OdbcCon);

            object objResult = odbcCmd.ExecuteScalar();
            try
            {
                if (objResult != null)
                {
                    dateReturn = Convert.ToDateTime(objResult);
                }
            }
            catch { }
            return dateReturn;
        }
    }
}
