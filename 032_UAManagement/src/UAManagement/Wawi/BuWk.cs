/*
 * Stores and loads the rows of the SYS_BU_WK table over ODBC. Each row is keyed by ID_BU_WK and
 * tied to a document through RECH_HEFT_ID; the class also keeps an archive copy in SYS_BU_WK_ARC
 * and handles the SYS_SPLIT_MARK rows that join to a row. Every row carries original values
 * (quantity, unit net and gross price, VAT factor) beside optional correction values.
 * CalcGesamtValuesPerPosition and CalcCorrectGesamtValuesPerPosition derive the stored totals from
 * whichever of those values apply. Writes either delete and re-insert a row (Save, SaveToArc) or
 * run targeted UPDATEs (CorrectDoubleValueWe, ResetCorrectDoubleValueWe), and every row loaded
 * into an info object passes through SetBuWkInfoBaseProps. All statements use positional '?'
 * markers, so the order in which parameters are added is what binds them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Dralalio;
using UAManagement.Helpers;

namespace UAManagement.Wawi
{
    public class BuWk
    {
        /// <summary>
        /// Reason codes for a correction. Their int values are what the MENGE_KORREKTUR_TYPE and
        /// PREIS_KORREKTUR_TYPE columns hold, and SetBuWkInfoBaseProps casts the stored int
        /// straight back to this enum, so renumbering a member changes the meaning of rows already
        /// saved.
        /// </summary>
        public enum CORRECTION_REASON
        {
            /// <summary>
            /// ResetCorrectDoubleValueWe writes this value, and the reader substitutes it for a
            /// NULL column, so it marks a position with no correction of that kind.
            /// </summary>
            NONE = 0,
            NOT_ACTUAL = 1,
            OTHER = 2,
            NEW_PRICE = 3,
            /// <summary>
            /// Only the AMOUNT branch of CorrectDoubleValueWe has a reason label for this value;
            /// the PRICE branch labels NEW_PRICE, NOT_ACTUAL and OTHER only.
            /// </summary>
            NEW_MENGE_ART = 4,
        }

        /// <summary>
        /// Selects which group of correction columns CorrectDoubleValueWe and
        /// ResetCorrectDoubleValueWe touch: PRICE covers the corrected net and gross price and VAT
        /// factor, AMOUNT the corrected quantity and its unit. NONE matches no case in either
        /// switch, so such a call writes nothing and still reports success.
        /// </summary>
        public enum CORRECTION_TYPE
        {
            NONE = 0,
            PRICE = 1,
            AMOUNT = 2,
        }

        /// <summary>
        /// enum to categorize the different STATE of linkage of a BuWk in the document and with 
        /// a RgpWk in the treasury
        /// </summary>
        public enum LINK_TYPE
        {            
            /// <summary>
            /// The first five members take 0 to 4 implicitly. The value goes as-is into the STATE
            /// column and is read back through ConvertDBValueSafe with UNLINKED passed as the
            /// fallback argument.
            /// </summary>
            UNLINKED = 0,
            LINKED_AUTO_UNSAFE,
            LINKED_AUTO_SAFE,
            LINKED_INCOMPLETE,
            LINKED_COMPLETE,
            // Added for callers that use these names.
            ORDERED = 5,
            MANUAL = 6,
            LINKED_MANUELL = 7,
            LINKED_VORSCHLAG = 8,
            LINK_CANCELED = 9,
            LINK_FAILED = 10,
            /// <summary>
            /// These four are aliases rather than new states: they share 0, 0, 2 and 1 with
            /// UNLINKED, UNLINKED, LINKED_AUTO_SAFE and LINKED_AUTO_UNSAFE. A stored row cannot
            /// tell an alias from its original, a comparison against either name gives the same
            /// result, and ToString on such a value may print either name.
            /// </summary>
            OPEN = UNLINKED,
            NOT_LINKED = UNLINKED,
            CORRECT_WITH_HIGH_SECURITY = LINKED_AUTO_SAFE,
            CORRECT_WITH_LOWSECURITY = LINKED_AUTO_UNSAFE
        }

        /// <summary>Creates a BuWkInfo in the table SYS_BU_WK.</summary>
        /// <param name="info"></param>
        /// <param name="conn"></param>
        public static void Create(BuWkInfo info, OdbcConnection conn)
        {
            // Delegates to Save(BuWkInfo, ...) and drops its BoolResult. An insert failure
            // therefore goes unreported here, while an exception from the delete that Save runs
            // first still reaches the caller.
            Save(info, conn);
        }

        /// <summary>
        /// returns the Docuheft WK for the WK which has the same WK_UID
        /// </summary>
        /// <param name="sWkUID"></param>
        /// <param name="_OdbcCon"></param>
        /// <returns></returns>
        public static List<BuWkInfo> GetByWK_UID(string sWkUID, OdbcConnection _OdbcCon)
        {
            // Matches on the UID_WK column, which the writers fill from EXT_WE_ID. Any number of
            // rows, including none, may match, so the result is a list and an empty list means no
            // match.
            List<BuWkInfo> list = new List<BuWkInfo>();
            // Opens the connection only when it is not already open and leaves it open afterwards;
            // the caller keeps ownership of it, as in the other methods that use this check.
            if (_OdbcCon.State != ConnectionState.Open)
                _OdbcCon.Open();

            OdbcCommand command = new OdbcCommand("SELECT * FROM SYS_BU_WK WHERE UID_WK = ?", _OdbcCon);
            // OdbcCommand binds '?' markers by position, so the name given here is only a label.
            // The same holds for every AddWithValue call in this class, including those with an
            // empty name.
            command.Parameters.AddWithValue("UID_WK", sWkUID);

            using (OdbcDataReader reader = command.ExecuteReader())
            {
                BuWkInfo wk;
                while (reader.Read())
                {
                    // A new object is created per row because the list keeps references; reusing
                    // one instance would make every entry show the last row read.
                    wk = new BuWkInfo();
                    // Only the columns mapped in SetBuWkInfoBaseProps and
                    // SetBuWkInfoPropsFromReader are filled, and RECH_HEFT_ID is not among them.
                    SetBuWkInfoBaseProps(reader, wk);

                    list.Add(wk);
                }
            }

            return list;
        }

        public static bool Delete(string buWkUID, OdbcConnection conn)
        {
            // Stays true unless a statement inside the try throws; the catch turns every such
            // failure into false without details, and deletes already executed are not undone
            // here. A failure to open the connection happens before the try and throws to the
            // caller.
            bool bResult = true;
            if (conn.State != ConnectionState.Open)
                conn.Open();

            try
            {
                // The context is used here only for its DbType; every delete runs on conn.
                CConnectionContext ctx = new CConnectionContext();
                ctx.Init(null, null);

                // SQL Server gets one DELETE whose IN subquery joins SYS_BU_WK to SYS_SPLIT_MARK
                // on the document (RECH_HEFT_ID = UID_HEFT) and on UID_WK. The split marks go
                // first because that join needs the SYS_BU_WK row to still exist.
                if (ctx.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    using (OdbcCommand command = new OdbcCommand("delete from SYS_SPLIT_MARK where  ID_SPLIT_MARK in (select ID_SPLIT_MARK from SYS_BU_WK inner join SYS_SPLIT_MARK on (SYS_BU_WK.RECH_HEFT_ID = SYS_SPLIT_MARK.UID_HEFT and SYS_BU_WK.UID_WK = SYS_SPLIT_MARK.UID_WK) where SYS_BU_WK.ID_BU_WK=?)", conn))
                    {
                        // buWkUID is matched against ID_BU_WK, the row key, not against UID_WK.
                        command.Parameters.AddWithValue("", buWkUID);
                        command.ExecuteNonQuery();
                    }
                    // Runs after the split-mark delete. Removing this row first would leave the
                    // join above with nothing to match, and the marks would stay behind.
                    using (OdbcCommand command = new OdbcCommand("delete from SYS_BU_WK where ID_BU_WK=?", conn))
                    {
                        command.Parameters.AddWithValue("", buWkUID);
                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    #region query
                    // For every other database type the same join is split in two: a read of the
                    // matching ID_SPLIT_MARK values, then one DELETE per ID. No statement deletes
                    // from SYS_SPLIT_MARK while also selecting from it.
                    string sSelectSplitMarks =
                        "SELECT SPM_IN.ID_SPLIT_MARK " +
                        "FROM SYS_BU_WK AS SBW " +
                        "INNER JOIN SYS_SPLIT_MARK AS SPM_IN " +
                        "ON (SBW.RECH_HEFT_ID = SPM_IN.UID_HEFT " +
                        "AND SBW.UID_WK = SPM_IN.UID_WK) " +
                        "WHERE SBW.ID_BU_WK=?";

                    string sDeleteSplitMarksByGUID =
                        "DELETE FROM SYS_SPLIT_MARK WHERE ID_SPLIT_MARK = ?";
                    #endregion

                    // All IDs are collected and the reader is disposed before any delete runs, so
                    // no command executes on conn while a reader is still open on it.
                    List<string> lstSplitMarkIDs = new List<string>();
                    using (OdbcCommand command = new OdbcCommand(sSelectSplitMarks, conn))
                    {
                        command.Parameters.AddWithValue("WK_UID", buWkUID);
                        using (OdbcDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The IDs are kept in their string form and bound as such in the
                                // per-ID delete below.
                                lstSplitMarkIDs.Add(reader["ID_SPLIT_MARK"].ToString());
                            }
                        }
                    }
                    // When no split marks match, the loop is skipped and only the SYS_BU_WK delete
                    // runs.
                    foreach (var sSplitMarkID in lstSplitMarkIDs)
                    {
                        using (var command1 = new OdbcCommand(sDeleteSplitMarksByGUID, conn))
                        {
                            command1.Parameters.AddWithValue("ID_SPLIT_MARK", sSplitMarkID);
                            command1.ExecuteNonQuery();
                        }
                    }
                    // Same final step as the SQL Server branch. An ID_BU_WK that does not exist
                    // deletes nothing and the method still returns true.
                    using (OdbcCommand command = new OdbcCommand("delete from SYS_BU_WK where ID_BU_WK=?", conn))
                    {
                        command.Parameters.AddWithValue("", buWkUID);
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                bResult = false;
            }

            return bResult;
        }

        public static BuWkInfoBase[] GetByDocIndex(string DocUID, OdbcConnection conn)
        {
            // Runs the same query as GetByHeftID but neither opens the connection nor converts to
            // BuWkInfo. The caller must pass an open connection, and the result holds BuWkInfoBase
            // objects filled only by the reader mappings.
            List<BuWkInfoBase> _infos = new List<BuWkInfoBase>();
            using (OdbcCommand command = new OdbcCommand("select * from SYS_BU_WK where RECH_HEFT_ID=?", conn))
            {
                command.Parameters.AddWithValue("", DocUID);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var _wk = new BuWkInfoBase();
                        SetBuWkInfoBaseProps(reader, _wk);
                        _infos.Add(_wk);
                    }
                }
            }
            // An unknown document yields an empty array, not null.
            return _infos.ToArray();
        }

        public static BuWkInfo[] GetByHeftID(string sHeftID, OdbcConnection _OdbcCon)
        {
            // Returns BuWkInfo objects that can go straight into Save(BuWkInfo). That method takes
            // the document link from the object's RECH_HEFT_ID, which the reader helpers leave as
            // the object was constructed.
            List<BuWkInfo> list = new List<BuWkInfo>();
            if (_OdbcCon.State != ConnectionState.Open)
                _OdbcCon.Open();

            OdbcCommand command = new OdbcCommand("SELECT * FROM SYS_BU_WK WHERE RECH_HEFT_ID=?", _OdbcCon);
            command.Parameters.AddWithValue("RECH_HEFT_ID", sHeftID);
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                BuWkInfo wk;
                while (reader.Read())
                {
                    wk = new BuWkInfo();
                    SetBuWkInfoBaseProps(reader, wk);

                    list.Add(wk);
                }
            }

            return list.ToArray();
        }


        /// <summary>Saves a BuWkInfo in the database/table SYS_BU_WK.</summary>
        /// <param name="buWk"></param>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static BoolResult Save(BuWkInfo buWk, OdbcConnection odbcCon)
        {
            // Works as an upsert: the old row is removed by document and ID_BU_WK, then the full
            // row is inserted again with freshly computed totals.
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            // Starts as success. Only an exception inside the insert block turns it into failure,
            // carrying the full exception text.
            BoolResult _Result = new BoolResult(true, string.Empty);

            #region delete
            // The delete runs outside the try block, so its failure throws to the caller instead
            // of being returned in the BoolResult. A row with the same ID_BU_WK under a different
            // RECH_HEFT_ID is not matched by this delete.
            var delCommand = new OdbcCommand("DELETE FROM SYS_BU_WK WHERE RECH_HEFT_ID=? AND ID_BU_WK=?", odbcCon);
            delCommand.Parameters.AddWithValue("", buWk.RECH_HEFT_ID);
            delCommand.Parameters.AddWithValue("", buWk.ID_BU_WK);
            delCommand.ExecuteNonQuery();
            #endregion
            // The delete and the insert are separate statements. When the insert fails, the result
            // reports the error, but the earlier delete has already taken effect.
            try
            {
                #region insert
                // The column list has 58 entries. The parameters below must be added in exactly
                // this order, because each '?' takes the next parameter regardless of its name.
                string updateString = @"INSERT INTO SYS_BU_WK (ID_BU_WK
                                                              ,RECH_HEFT_ID
                                                              ,UID_SPLIT
                                                              ,UID_WK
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
                                                              ,TIME_STAMP
                                                              ,STATE
                                                              ,LIEF_HEFT_ID
                                                              ,INT_LIEFERANT
                                                              ,EXT_LIEFERANT
                                                              ,MANDNR
                                                              ,KANZLEI
                                                              ,BETRIEBNR
                                                              ,FIBU
                                                              ,WE_DATUM
                                                              ,KORREKTUR_MENGE
                                                              ,KORREKTUR_MENGE_ART
                                                              ,KORREKTUR_BRUTTO_PREIS
                                                              ,KORREKTUR_NETTO_PREIS
                                                              ,KORREKTUR_MWST
                                                              ,MENGE_KORREKTUR_GRUND
                                                              ,PREIS_KORREKTUR_GRUND
                                                              ,MENGE_KORREKTUR_TEXT
                                                              ,PREIS_KORREKTUR_TEXT
                                                              ,MENGE_KORREKTUR_TYPE
                                                              ,PREIS_KORREKTUR_TYPE
                                                              ,WE_SCHEIN_NR
                                                              ,KORREKTUR_BRUTTO_PREIS_GESAMT
                                                              ,KORREKTUR_NETTO_PREIS_GESAMT
                                                              ,BRUTTO_PREIS_GESAMT
                                                              ,NETTO_PREIS_GESAMT
                                                              ,KONTENVORSCHLAG
) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


                var command = new OdbcCommand(updateString, odbcCon);

                command.Parameters.AddWithValue("ID_BU_WK", buWk.ID_BU_WK);
                command.Parameters.AddWithValue("RECH_HEFT_ID", buWk.RECH_HEFT_ID);
                // A null UID_SPLIT is stored as an empty string rather than NULL.
                command.Parameters.AddWithValue("UID_SPLIT", buWk.UID_SPLIT ?? "");
                // The object's EXT_WE_ID goes into the UID_WK column, and
                // SetBuWkInfoPropsFromReader reads that column back into the same property.
                command.Parameters.AddWithValue("UID_WK", buWk.EXT_WE_ID);
                command.Parameters.AddWithValue("ID_CSV2ORDER", buWk.ID_CSV2ORDER);
                // DateTime.MinValue means "no date" in the object: it is written as NULL, and the
                // reader turns NULL back into MinValue, so the value survives a save and load.
                // BESTELL_DATUM, TIME_STAMP and WE_DATUM follow the same rule below.
                object tmpObj = buWk.EINLESE_DATUM;
                if (tmpObj != null && buWk.EINLESE_DATUM == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command.Parameters.AddWithValue("EINLESE_DATUM", tmpObj);
                // These text columns get an empty string for a null or empty value, so they are
                // stored as '' rather than NULL.
                command.Parameters.AddWithValue("EINLESER", string.IsNullOrEmpty(buWk.EINLESER) ? "" : buWk.EINLESER);
                command.Parameters.AddWithValue("QUELLE", string.IsNullOrEmpty(buWk.QUELLE) ? "" : buWk.QUELLE);
                command.Parameters.AddWithValue("INT_ARTIKEL_NR", string.IsNullOrEmpty(buWk.INT_ARTIKEL_NR) ? "" : buWk.INT_ARTIKEL_NR);
                command.Parameters.AddWithValue("INT_ARTIKEL_BEZ", string.IsNullOrEmpty(buWk.INT_ARTIKEL_BEZ) ? "" : buWk.INT_ARTIKEL_BEZ);
                // Quantity, prices and MWST are bound as plain numbers. Throughout this class a
                // gross amount is net * (MWST + 1), so a VAT rate of 19 % has to be held as 0.19.
                command.Parameters.AddWithValue("MENGE", buWk.MENGE);
                command.Parameters.AddWithValue("MENGE_ART", string.IsNullOrEmpty(buWk.MENGE_ART) ? "" : buWk.MENGE_ART);
                command.Parameters.AddWithValue("NETTO_PREIS", buWk.NETTO_PREIS);
                command.Parameters.AddWithValue("BRUTTO_PREIS", buWk.BRUTTO_PREIS);
                command.Parameters.AddWithValue("MWST", buWk.MWST);
                command.Parameters.AddWithValue("EAN", string.IsNullOrEmpty(buWk.EAN) ? "" : buWk.EAN);
                command.Parameters.AddWithValue("PZN", string.IsNullOrEmpty(buWk.PZN) ? "" : buWk.PZN);
                command.Parameters.AddWithValue("EXT_ARTIKEL_NR", string.IsNullOrEmpty(buWk.EXT_ARTIKEL_NR) ? "" : buWk.EXT_ARTIKEL_NR);
                command.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", string.IsNullOrEmpty(buWk.EXT_ARTIKEL_BEZ) ? "" : buWk.EXT_ARTIKEL_BEZ);
                command.Parameters.AddWithValue("IDENT1", string.IsNullOrEmpty(buWk.IDENT1) ? "" : buWk.IDENT1);
                command.Parameters.AddWithValue("IDENT2", string.IsNullOrEmpty(buWk.IDENT2) ? "" : buWk.IDENT2);
                command.Parameters.AddWithValue("IDENT3", string.IsNullOrEmpty(buWk.IDENT3) ? "" : buWk.IDENT3);
                command.Parameters.AddWithValue("IDENT4", string.IsNullOrEmpty(buWk.IDENT4) ? "" : buWk.IDENT4);
                command.Parameters.AddWithValue("IDENT5", string.IsNullOrEmpty(buWk.IDENT5) ? "" : buWk.IDENT5);
                command.Parameters.AddWithValue("IDENT6", string.IsNullOrEmpty(buWk.IDENT6) ? "" : buWk.IDENT6);
                command.Parameters.AddWithValue("IDENT7", string.IsNullOrEmpty(buWk.IDENT7) ? "" : buWk.IDENT7);
                command.Parameters.AddWithValue("IDENT8", string.IsNullOrEmpty(buWk.IDENT8) ? "" : buWk.IDENT8);
                command.Parameters.AddWithValue("IDENT9", string.IsNullOrEmpty(buWk.IDENT9) ? "" : buWk.IDENT9);
                tmpObj = buWk.BESTELL_DATUM;
                if (tmpObj != null && buWk.BESTELL_DATUM == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command.Parameters.AddWithValue("BESTELL_DATUM", tmpObj);
                command.Parameters.AddWithValue("BESTELLER", string.IsNullOrEmpty(buWk.BESTELLER) ? "" : buWk.BESTELLER);
                command.Parameters.AddWithValue("ORIGIN", string.IsNullOrEmpty(buWk.ORIGIN) ? "" : buWk.ORIGIN);
                tmpObj = buWk.TIME_STAMP;
                if (tmpObj != null && buWk.TIME_STAMP == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command.Parameters.AddWithValue("TIME_STAMP", tmpObj);
                command.Parameters.AddWithValue("STATE", buWk.LINK_STATE);
                command.Parameters.AddWithValue("LIEF_HEFT_ID", string.IsNullOrEmpty(buWk.LIEF_HEFT_ID) ? "" : buWk.LIEF_HEFT_ID);
                command.Parameters.AddWithValue("INT_LIEFERANT", buWk.INT_LIEFERANT);
                command.Parameters.AddWithValue("EXT_LIEFERANT", string.IsNullOrEmpty(buWk.EXT_LIEFERANT) ? "" : buWk.EXT_LIEFERANT);
                command.Parameters.AddWithValue("MANDNR", buWk.MANDNR);
                command.Parameters.AddWithValue("KANZLEI", buWk.KANZLEI);
                command.Parameters.AddWithValue("BETRIEBNR", buWk.BETRIEBNR);
                command.Parameters.AddWithValue("FIBU", buWk.FIBU);
                command.Parameters.AddWithValue("WE_DATUM", buWk.WE_DATUM == DateTime.MinValue ? DBNull.Value : (object)buWk.WE_DATUM);
                // Correction values are nullable: null means "not corrected", is written as NULL,
                // and is what the calculations and the reader test for. KORREKTUR_MENGE_ART
                // becomes NULL only for a null reference; an empty string is written as ''.
                command.Parameters.AddWithValue("KORREKTUR_MENGE", buWk.KORREKTUR_MENGE == null ? DBNull.Value : (object)buWk.KORREKTUR_MENGE);
                command.Parameters.AddWithValue("KORREKTUR_MENGE_ART", buWk.KORREKTUR_MENGE_ART == null ? DBNull.Value : (object)buWk.KORREKTUR_MENGE_ART);
                command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS", buWk.KORREKTUR_BRUTTO_PREIS == null ? DBNull.Value : (object)buWk.KORREKTUR_BRUTTO_PREIS);
                command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS", buWk.KORREKTUR_NETTO_PREIS == null ? DBNull.Value : (object)buWk.KORREKTUR_NETTO_PREIS);
                command.Parameters.AddWithValue("KORREKTUR_MWST", buWk.KORREKTUR_MWST == null ? DBNull.Value : (object)buWk.KORREKTUR_MWST);
                command.Parameters.AddWithValue("MENGE_KORREKTUR_GRUND", string.IsNullOrEmpty(buWk.MENGE_KORREKTUR_GRUND) ? "" : buWk.MENGE_KORREKTUR_GRUND);
                command.Parameters.AddWithValue("PREIS_KORREKTUR_GRUND", string.IsNullOrEmpty(buWk.PREIS_KORREKTUR_GRUND) ? "" : buWk.PREIS_KORREKTUR_GRUND);
                command.Parameters.AddWithValue("MENGE_KORREKTUR_TEXT", string.IsNullOrEmpty(buWk.MENGE_KORREKTUR_TEXT) ? "" : buWk.MENGE_KORREKTUR_TEXT);
                command.Parameters.AddWithValue("PREIS_KORREKTUR_TEXT", string.IsNullOrEmpty(buWk.PREIS_KORREKTUR_TEXT) ? "" : buWk.PREIS_KORREKTUR_TEXT);
                // Both *_KORREKTUR_TYPE columns hold CORRECTION_REASON values; within this class a
                // CORRECTION_TYPE is never written to the table.
                command.Parameters.AddWithValue("MENGE_KORREKTUR_TYPE", buWk.MENGE_KORREKTUR_TYPE);
                command.Parameters.AddWithValue("PREIS_KORREKTUR_TYPE", buWk.PREIS_KORREKTUR_TYPE);
                command.Parameters.AddWithValue("WE_SCHEIN_NR", buWk.WE_SCHEIN_NR);
                // The totals are recomputed from the current quantities and prices rather than
                // taken from the object's *_GESAMT properties, so whatever those properties held
                // is replaced on every save.
                var aCorrectValues = CalcCorrectGesamtValuesPerPosition(buWk);
                var aValues = CalcGesamtValuesPerPosition(buWk);
                // In both pairs Key is the net total and Value the gross total. A (null, null)
                // pair from CalcCorrectGesamtValuesPerPosition, returned when there is no
                // corrected gross price, becomes NULL in the two KORREKTUR_*_GESAMT columns.
                command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", aCorrectValues.Value == null ? DBNull.Value : (object)aCorrectValues.Value);
                command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", aCorrectValues.Key == null ? DBNull.Value : (object)aCorrectValues.Key);
                // When a corrected gross price exists, CalcGesamtValuesPerPosition returns 0 for
                // both values. Such a row is stored with 0 in BRUTTO_PREIS_GESAMT and
                // NETTO_PREIS_GESAMT, and its totals appear only in the correction columns.
                command.Parameters.AddWithValue("BRUTTO_PREIS_GESAMT", aValues.Value);
                command.Parameters.AddWithValue("NETTO_PREIS_GESAMT", aValues.Key);
                command.Parameters.AddWithValue("KONTENVORSCHLAG", buWk.KONTENVORSCHLAG);
                command.ExecuteNonQuery();
                #endregion
            }
            catch (Exception exc)
            {
                _Result.Result = false;
                // exc.ToString() keeps the stack trace in the error; CorrectDoubleValueWe stores
                // only the message.
                _Result.Error = new CManageError(exc.ToString());
            }
            return _Result;
        }

        public static KeyValuePair<double?, double?> CalcCorrectGesamtValuesPerPosition(BuWkInfoBase wkInfo)
        {
            // dMwst carries the net total and becomes the Key of the result. The pair returned is
            // (net, gross), both rounded to two decimals, or (null, null) when there is no
            // corrected gross price.
            double? dMwst = 0;
            double? dBrutto = 0;
            try
            {
                if (wkInfo.KORREKTUR_BRUTTO_PREIS != null)
                {
                    if (wkInfo.KORREKTUR_MENGE == null)
                    {
                        // Example: KORREKTUR_NETTO_PREIS 10, MENGE 3, KORREKTUR_MWST null and MWST
                        // 0.19 give net 30 and gross 30 * 1.19 = 35.70.
                        dMwst = Convert.ToDouble(wkInfo.KORREKTUR_NETTO_PREIS) * wkInfo.MENGE;
                        // The corrected VAT factor wins when set; otherwise the original MWST
                        // applies.
                        dBrutto = dMwst * ((wkInfo.KORREKTUR_MWST ?? wkInfo.MWST) + 1);
                    }
                    else
                    {
                        // With a corrected quantity, this branch multiplies the corrected
                        // net price by KORREKTUR_MENGE.
                        dMwst = Convert.ToDouble(wkInfo.KORREKTUR_NETTO_PREIS) * Convert.ToDouble(wkInfo.KORREKTUR_MENGE);
                        // Example: corrected net 4, KORREKTUR_MENGE 5 and KORREKTUR_MWST 0.07 give
                        // net 20 and gross 20 * 1.07 = 21.40.
                        dBrutto = dMwst * ((wkInfo.KORREKTUR_MWST ?? wkInfo.MWST) + 1);
                    }
                }
                else
                {
                    // Both values stay null, so callers write NULL to the corrected total columns.
                    dBrutto = dMwst = null;
                }
            }
            catch
            {
                throw;
            }
            KeyValuePair<double?, double?> kvpResult = new KeyValuePair<double?, double?>();
            if (dBrutto != null && dMwst != null)
            {
                // Math.Round(double, int) rounds midpoints to even and works on the binary double
                // value, so a total that is exactly half a cent in decimal terms can land either
                // way.
                kvpResult = new KeyValuePair<double?, double?>(Math.Round(dMwst.Value, 2), Math.Round(dBrutto.Value, 2));
            }
            else
            {
                kvpResult = new KeyValuePair<double?, double?>(null, null);
            }
            return kvpResult;
        }

        public static KeyValuePair<double, double> CalcGesamtValuesPerPosition(BuWkInfoBase wkInfo)
        {
            // Both values start at 0 and stay there when a corrected gross price exists, so every
            // price-corrected row gets (0, 0). Otherwise the result is (net, gross) from the
            // original unit price and MWST, rounded to two decimals.
            double dNetto = 0;
            double dBrutto = 0;
            try
            {
                if (wkInfo.KORREKTUR_BRUTTO_PREIS == null)
                {
                    if (wkInfo.KORREKTUR_MENGE == null)
                    {
                        // Example: NETTO_PREIS 2.50, MENGE 4 and MWST 0.07 give 10.00 and 10.70.
                        dNetto = wkInfo.NETTO_PREIS * wkInfo.MENGE;
                        dBrutto = dNetto * (wkInfo.MWST + 1);
                    }
                    else
                    {
                        // A quantity correction replaces MENGE. With KORREKTUR_MENGE 6 the same
                        // row gives 15.00 and 16.05.
                        dNetto = wkInfo.NETTO_PREIS * Convert.ToDouble(wkInfo.KORREKTUR_MENGE);
                        dBrutto = dNetto * (wkInfo.MWST + 1);
                    }
                }
            }
            catch
            {
                throw;
            }
            return new KeyValuePair<double, double>(Math.Round(dNetto, 2), Math.Round(dBrutto, 2));
        }

        /// <summary>
        /// correct the values of a we. 
        /// </summary>
        /// <param name="_CorrectionReason"></param>
        /// <param name="_CorrectionType"></param>
        /// <param name="dNewNettoValue"></param>
        /// <param name="dNewBruttoValue"></param>
        /// <param name="dNewMwstValue"></param>
        /// <param name="sCorrectionText"></param>
        /// <param name="sWkID"></param>
        /// <param name="sNewMengeArt"></param>
        /// <param name="_OdbcCon"></param>
        /// <returns></returns>
        public static BoolResult CorrectDoubleValueWe(CORRECTION_REASON _CorrectionReason, CORRECTION_TYPE _CorrectionType, double dNewNettoValue, double dNewBruttoValue, double dNewMwstValue, string sCorrectionText, string sWkID, string sNewMengeArt, OdbcConnection _OdbcCon)
        {
            // Loads the row first, binds the new correction values, recomputes the corrected
            // totals against any other correction already on the row, and writes everything in one
            // UPDATE.
            BoolResult _Result = new BoolResult(true, string.Empty);

            // GetByUID runs before the connection check below and does not open the connection
            // itself, so the caller has to pass an open connection. A missing row yields null,
            // which makes the later total calculation throw inside the try and return a failed
            // result.
            BuWkInfoBase wkInfo = GetByUID(sWkID, _OdbcCon);

            if (_OdbcCon.State != ConnectionState.Open)
                _OdbcCon.Open();
            try
            {
                // Each case appends its own SET list to this prefix and limits the update to the
                // single ID_BU_WK. Neither case touches BRUTTO_PREIS_GESAMT or NETTO_PREIS_GESAMT.
                const string updateString = "UPDATE SYS_BU_WK SET ";

                switch (_CorrectionType)
                {
                    case CORRECTION_TYPE.PRICE:
                        OdbcCommand command = null;

                        // The nine markers take, in order: the corrected net, gross and VAT, the
                        // reason label, the reason code, the free text, the two recomputed totals
                        // and the row ID.
                        command = new OdbcCommand(updateString + "KORREKTUR_NETTO_PREIS=?, KORREKTUR_BRUTTO_PREIS=?, KORREKTUR_MWST=?, PREIS_KORREKTUR_GRUND=?, PREIS_KORREKTUR_TYPE=?, PREIS_KORREKTUR_TEXT=?, KORREKTUR_NETTO_PREIS_GESAMT=?, KORREKTUR_BRUTTO_PREIS_GESAMT=? WHERE ID_BU_WK=?", _OdbcCon);

                        command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS", dNewNettoValue);
                        command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS", dNewBruttoValue);
                        command.Parameters.AddWithValue("KORREKTUR_MWST", dNewMwstValue);
                        // The reason is stored twice. A fixed German label goes into
                        // PREIS_KORREKTUR_GRUND, chosen here for NEW_PRICE, NOT_ACTUAL and OTHER,
                        // and the int code goes into PREIS_KORREKTUR_TYPE.
                        if (_CorrectionReason == CORRECTION_REASON.NEW_PRICE) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Sonderpreis/Aktionspreis");
                        else if (_CorrectionReason == CORRECTION_REASON.NOT_ACTUAL) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Nicht aktuell");
                        else if (_CorrectionReason == CORRECTION_REASON.OTHER) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Sonstiges");
                        command.Parameters.AddWithValue("KORREKTUR_TYPE", (int)_CorrectionReason);
                        command.Parameters.AddWithValue("KORREKTUR_TEXT", sCorrectionText);

                        // The new totals follow the quantity that will be in effect: an existing
                        // KORREKTUR_MENGE wins over MENGE. They use the new VAT factor, not the
                        // stored one.
                        double? dTmpNettoKorrigiert = 0;
                        double? dTmpBruttoKorrigiert = 0;

                        if (wkInfo.KORREKTUR_MENGE != null)
                        {
                            // Example: new net 4, KORREKTUR_MENGE 5 and new VAT 0.19 give 20 and 4
                            // * 5 * 1.19 = 23.80.
                            dTmpNettoKorrigiert = dNewNettoValue * wkInfo.KORREKTUR_MENGE;
                            dTmpBruttoKorrigiert = dNewNettoValue * wkInfo.KORREKTUR_MENGE * (dNewMwstValue + 1);
                        }
                        else
                        {
                            dTmpNettoKorrigiert = dNewNettoValue * wkInfo.MENGE;
                            dTmpBruttoKorrigiert = dNewNettoValue * wkInfo.MENGE * (dNewMwstValue + 1);
                        }

                        // Both totals are rounded to two decimals before binding. In either branch
                        // both operands are non-null, so these two values are never NULL here.
                        command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", dTmpNettoKorrigiert == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dTmpNettoKorrigiert), 2));
                        command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", dTmpBruttoKorrigiert == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dTmpBruttoKorrigiert), 2));

                        command.Parameters.AddWithValue("ID_BU_WK", sWkID);

                        command.ExecuteNonQuery();
                        break;
                    case CORRECTION_TYPE.AMOUNT:
                        // For a quantity correction the new quantity arrives in dNewBruttoValue
                        // and the new unit in sNewMengeArt; dNewNettoValue and dNewMwstValue are
                        // not read in this case.
                        command = new OdbcCommand(updateString + "KORREKTUR_MENGE=?, KORREKTUR_MENGE_ART=?, MENGE_KORREKTUR_GRUND=?, MENGE_KORREKTUR_TYPE=?, MENGE_KORREKTUR_TEXT=?, KORREKTUR_NETTO_PREIS_GESAMT=?, KORREKTUR_BRUTTO_PREIS_GESAMT=? WHERE ID_BU_WK=?", _OdbcCon);

                        // Binds dNewBruttoValue to KORREKTUR_MENGE, the first marker of this
                        // statement.
                        command.Parameters.AddWithValue("KORREKTUR_WERT", dNewBruttoValue);

                        command.Parameters.AddWithValue("KORREKTUR_MENGE_ART", sNewMengeArt);
                        // Stores the reason as label and code, as in the price case, with an extra
                        // label for NEW_MENGE_ART.
                        if (_CorrectionReason == CORRECTION_REASON.NEW_PRICE) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Sonderpreis/Aktionspreis");
                        else if (_CorrectionReason == CORRECTION_REASON.NOT_ACTUAL) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Nicht aktuell");
                        else if (_CorrectionReason == CORRECTION_REASON.NEW_MENGE_ART) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Abweichende Einheit");
                        else if (_CorrectionReason == CORRECTION_REASON.OTHER) command.Parameters.AddWithValue("KORREKTUR_GRUND", "Sonstiges");
                        command.Parameters.AddWithValue("KORREKTUR_TYPE", (int)_CorrectionReason);
                        command.Parameters.AddWithValue("KORREKTUR_TEXT", sCorrectionText);

                        double? dTmpNettoKorrigiertGesamt = 0;
                        double? dTmpBruttoKorrigiertGesamt = 0;

                        // The quantity is always the new one. The unit price and VAT factor are
                        // the corrected ones when a price correction exists, otherwise the
                        // originals.
                        if (wkInfo.KORREKTUR_BRUTTO_PREIS != null)
                        {
                            dTmpNettoKorrigiertGesamt = wkInfo.KORREKTUR_NETTO_PREIS * dNewBruttoValue;
                            // If KORREKTUR_NETTO_PREIS or KORREKTUR_MWST is null while
                            // KORREKTUR_BRUTTO_PREIS is set, the nullable arithmetic yields null
                            // and that total is written as NULL.
                            dTmpBruttoKorrigiertGesamt = wkInfo.KORREKTUR_NETTO_PREIS * dNewBruttoValue * (wkInfo.KORREKTUR_MWST + 1);
                        }
                        else
                        {
                            dTmpNettoKorrigiertGesamt = wkInfo.NETTO_PREIS * dNewBruttoValue;
                            // Example: NETTO_PREIS 2.50, new quantity 6 and MWST 0.07 give 15.00
                            // and 16.05.
                            dTmpBruttoKorrigiertGesamt = wkInfo.NETTO_PREIS * dNewBruttoValue * (wkInfo.MWST + 1);
                        }

                        command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", dTmpNettoKorrigiertGesamt == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dTmpNettoKorrigiertGesamt), 2));
                        command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", dTmpBruttoKorrigiertGesamt == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dTmpBruttoKorrigiertGesamt), 2));

                        command.Parameters.AddWithValue("ID_BU_WK", sWkID);

                        command.ExecuteNonQuery();
                        break;
                }
            }
            catch (Exception exc)
            {
                _Result.Result = false;
                // Only the exception message is kept here, not the full exception text.
                _Result.Error = new CManageError(exc.Message.ToString());
            }

            return _Result;
        }

        public static BoolResult ResetCorrectDoubleValueWe(CORRECTION_TYPE correctionType, string[] arrsWkIDs, OdbcConnection odbcCon)
        {
            // Clears one kind of correction on each listed row and recomputes the corrected totals
            // from the correction that remains. Rows are handled one at a time, so an exception
            // stops the loop with the earlier rows already updated and reports failure.
            BoolResult _Result = new BoolResult(true, string.Empty);

            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();
            try
            {
                switch (correctionType)
                {
                    case CORRECTION_TYPE.PRICE:
                        #region price
                        // An empty array updates nothing and returns success.
                        foreach (var wkID in arrsWkIDs)
                        {
                            // The row is re-read for each ID because its remaining quantity
                            // correction decides the new totals. An unknown ID leaves wkInfo null,
                            // and the first property access then fails the whole call.
                            BuWkInfoBase wkInfo = GetByUID(wkID, odbcCon);
                            OdbcCommand command = new OdbcCommand("UPDATE SYS_BU_WK SET "
                                                                        + "KORREKTUR_NETTO_PREIS=?, KORREKTUR_BRUTTO_PREIS=?, KORREKTUR_NETTO_PREIS_GESAMT=?, KORREKTUR_BRUTTO_PREIS_GESAMT=?, KORREKTUR_MWST=?, PREIS_KORREKTUR_GRUND=?, PREIS_KORREKTUR_TYPE=?, PREIS_KORREKTUR_TEXT=? WHERE ID_BU_WK=?", odbcCon);
                            // The price fields go back to NULL, which
                            // CalcCorrectGesamtValuesPerPosition and the reader treat as "no price
                            // correction".
                            command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS", DBNull.Value);
                            command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS", DBNull.Value);

                            double? dNetto = 0;
                            double? dBrutto = 0;
                            //calc new values of the position
                            if (wkInfo.KORREKTUR_MENGE != null)
                            {
                                // With a quantity correction still in place, the corrected totals
                                // keep that quantity, now priced at the original NETTO_PREIS and
                                // MWST. Example: NETTO_PREIS 2, KORREKTUR_MENGE 10 and MWST 0.19
                                // give 20 and 23.80.
                                dNetto = wkInfo.NETTO_PREIS * wkInfo.KORREKTUR_MENGE;
                                dBrutto = wkInfo.NETTO_PREIS * wkInfo.KORREKTUR_MENGE * (wkInfo.MWST + 1);
                            }
                            else
                            {
                                // With no correction left, the corrected totals become NULL.
                                dNetto = null;
                                dBrutto = null;
                            }

                            command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", dNetto == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dNetto), 2));
                            command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", dBrutto == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dBrutto), 2));

                            command.Parameters.AddWithValue("KORREKTUR_MWST", DBNull.Value);
                            command.Parameters.AddWithValue("PREIS_KORREKTUR_GRUND", string.Empty);
                            // Reason code NONE (0) marks the price as uncorrected, while the label
                            // and text become empty strings rather than NULL.
                            command.Parameters.AddWithValue("KORREKTUR_TYPE", (int)CORRECTION_REASON.NONE);
                            command.Parameters.AddWithValue("KORREKTUR_TEXT", string.Empty);

                            command.Parameters.AddWithValue("ID_BU_WK", wkID);

                            command.ExecuteNonQuery();
                        }
                        #endregion
                        break;
                    case CORRECTION_TYPE.AMOUNT:
                        #region amounts
                        foreach (var wkID in arrsWkIDs)
                        {
                            BuWkInfoBase wkInfo = GetByUID(wkID, odbcCon);
                            OdbcCommand command = new OdbcCommand("UPDATE SYS_BU_WK SET "
                                                                        + "KORREKTUR_MENGE=?, KORREKTUR_MENGE_ART=?, MENGE_KORREKTUR_GRUND=?, MENGE_KORREKTUR_TYPE=?, MENGE_KORREKTUR_TEXT=?, KORREKTUR_NETTO_PREIS_GESAMT=?, KORREKTUR_BRUTTO_PREIS_GESAMT=? WHERE ID_BU_WK=?", odbcCon);

                            // KORREKTUR_MENGE and its unit go back to NULL. These five parameters
                            // bind in the order of the SET list, whatever names they carry.
                            command.Parameters.AddWithValue("KORREKTUR_WERT", DBNull.Value);
                            command.Parameters.AddWithValue("KORREKTUR_MENGE_ART", DBNull.Value);
                            command.Parameters.AddWithValue("GRUND", string.Empty);
                            command.Parameters.AddWithValue("KORREKTUR_TYPE", (int)CORRECTION_REASON.NONE);
                            command.Parameters.AddWithValue("KORREKTUR_TEXT", string.Empty);

                            double? dNetto = 0;
                            double? dBrutto = 0;
                            // A remaining price correction keeps corrected totals, now over the
                            // original MENGE; with KORREKTUR_MWST null the gross total becomes
                            // NULL. Example: KORREKTUR_NETTO_PREIS 4, MENGE 3 and KORREKTUR_MWST
                            // 0.07 give 12 and 12.84.
                            if (wkInfo.KORREKTUR_BRUTTO_PREIS != null)
                            {
                                dNetto = wkInfo.KORREKTUR_NETTO_PREIS * wkInfo.MENGE;
                                dBrutto = wkInfo.KORREKTUR_NETTO_PREIS * wkInfo.MENGE * (wkInfo.KORREKTUR_MWST + 1);
                            }
                            else
                            {
                                dNetto = null;
                                dBrutto = null;
                            }
                            command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", dNetto == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dNetto), 2));
                            command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", dBrutto == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(dBrutto), 2));

                            command.Parameters.AddWithValue("ID_BU_WK", wkID);

                            command.ExecuteNonQuery();
                        }
                        #endregion
                        break;
                }
            }
            catch (Exception exc)
            {
                _Result.Result = false;
                _Result.Error = new CManageError(exc.Message.ToString());
            }
            return _Result;
        }

        public static double GetTotalPriceOfLinkedWeByHeftID(string sHeftID, OdbcConnection _OdbcCon)
        {
            // Sums the gross value of all rows of one document, grouped by VAT factor. For each
            // row it takes the corrected quantity, net price and VAT when present and adds
            // quantity and net amount to the bucket for that factor. At the end it applies each
            // factor once to its bucket's net sum.
            double dBrutto = 0.0;
            double dmenge = 0.0;
            double dKorrekturMenge = 0.0;
            double dWkMwst = 0.0;
            double dKorrekturMwst = 0.0;
            double dWkNetto = 0.0;
            double dKorrekturNetto = 0.0;
            // The key is the VAT factor; the array holds [0] the summed quantity and [1] the
            // summed net amount. Keys compare as exact doubles, so two factors differing only in
            // the last digit form separate buckets.
            Dictionary<double, double[]> mwstMengeDic = new Dictionary<double, double[]>();

            if (_OdbcCon.State != ConnectionState.Open)
                _OdbcCon.Open();
            try
            {
                OdbcCommand command = new OdbcCommand("SELECT BRUTTO_PREIS, NETTO_PREIS, KORREKTUR_NETTO_PREIS, KORREKTUR_BRUTTO_PREIS, MENGE, KORREKTUR_MENGE, KORREKTUR_MWST, MWST FROM SYS_BU_WK WHERE RECH_HEFT_ID=?", _OdbcCon);
                command.Parameters.AddWithValue("RECH_HEFT_ID", sHeftID);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader["BRUTTO_PREIS"] != DBNull.Value)
                            Convert.ToDouble(reader["BRUTTO_PREIS"]);
                        if (reader["KORREKTUR_BRUTTO_PREIS"] != DBNull.Value)
                            Convert.ToDouble(reader["KORREKTUR_BRUTTO_PREIS"]);
                        // NULL columns become -1, and every later test checks '> -1', so -1 serves
                        // as the "not set" marker for these values.
                        dWkNetto = (reader["NETTO_PREIS"] == DBNull.Value) ? -1 : Convert.ToDouble(reader["NETTO_PREIS"]);
                        dKorrekturNetto = (reader["KORREKTUR_NETTO_PREIS"] == DBNull.Value) ? -1 : Convert.ToDouble(reader["KORREKTUR_NETTO_PREIS"]);
                        dmenge = (reader["MENGE"] == DBNull.Value) ? -1 : Convert.ToDouble(reader["MENGE"]);
                        dKorrekturMenge = (reader["KORREKTUR_MENGE"] == DBNull.Value) ? -1 : Convert.ToDouble(reader["KORREKTUR_MENGE"]);
                        dKorrekturMwst = (reader["KORREKTUR_MWST"] == DBNull.Value) ? -1 : Convert.ToDouble(reader["KORREKTUR_MWST"]);
                        dWkMwst = (reader["MWST"] == DBNull.Value) ? -1 : Convert.ToDouble(reader["MWST"]);
                        double[] tmpValues = new double[2];
                        tmpValues[0] = 0;
                        tmpValues[1] = 0;

                        #region calc mwst
                        // The corrected VAT factor picks the bucket when present, otherwise the
                        // original MWST does.
                        if (dKorrekturMwst > -1)
                        {
                            // TryGetValue sets tmpValues to null when the key is missing, which is
                            // why each branch re-creates the array before adding to it.
                            if (mwstMengeDic.TryGetValue(dKorrekturMwst, out tmpValues))
                            {
                                if (tmpValues == null)
                                {
                                    tmpValues = new double[2];
                                    tmpValues[0] = 0;
                                    tmpValues[1] = 0;
                                }
                                mwstMengeDic.Remove(dKorrekturMwst);

                                // Quantity is KORREKTUR_MENGE when set, else MENGE; net price is
                                // KORREKTUR_NETTO_PREIS when set, else NETTO_PREIS. Their product
                                // goes into [1] and the quantity into [0]; the three other
                                // branches repeat this rule.
                                if (dKorrekturMenge > -1)
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                    else { tmpValues[1] += dWkNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                }
                                else
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dmenge; tmpValues[0] += dmenge; }
                                    else { tmpValues[1] += dWkNetto * dmenge; tmpValues[0] += dmenge; }
                                }
                                mwstMengeDic.Add(dKorrekturMwst, tmpValues);
                            }
                            else
                            {
                                if (tmpValues == null)
                                {
                                    tmpValues = new double[2];
                                    tmpValues[0] = 0;
                                    tmpValues[1] = 0;
                                }

                                if (dKorrekturMenge > -1)
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                    else { tmpValues[1] += dWkNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                }
                                else
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dmenge; tmpValues[0] += dmenge; }
                                    else { tmpValues[1] += dWkNetto * dmenge; tmpValues[0] += dmenge; }
                                }
                                mwstMengeDic.Add(dKorrekturMwst, tmpValues);
                            }
                        }
                        else
                        {
                            // Rows without a corrected VAT factor go into the bucket of their
                            // original MWST. A row whose MWST is NULL as well lands under key -1,
                            // whose factor -1 + 1 = 0 removes it from the sum.
                            if (mwstMengeDic.TryGetValue(dWkMwst, out tmpValues))
                            {
                                if (tmpValues == null)
                                {
                                    tmpValues = new double[2];
                                    tmpValues[0] = 0;
                                    tmpValues[1] = 0;
                                }
                                mwstMengeDic.Remove(dWkMwst);

                                if (dKorrekturMenge > -1)
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                    else { tmpValues[1] += dWkNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                }
                                else
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dmenge; tmpValues[0] += dmenge; }
                                    else { tmpValues[1] += dWkNetto * dmenge; tmpValues[0] += dmenge; }
                                }
                                mwstMengeDic.Add(dWkMwst, tmpValues);
                            }
                            else
                            {
                                if (tmpValues == null)
                                {
                                    tmpValues = new double[2];
                                    tmpValues[0] = 0;
                                    tmpValues[1] = 0;
                                }

                                if (dKorrekturMenge > -1)
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                    else { tmpValues[1] += dWkNetto * dKorrekturMenge; tmpValues[0] += dKorrekturMenge; }
                                }
                                else
                                {
                                    if (dKorrekturNetto > -1) { tmpValues[1] += dKorrekturNetto * dmenge; tmpValues[0] += dmenge; }
                                    else { tmpValues[1] += dWkNetto * dmenge; tmpValues[0] += dmenge; }
                                }
                                mwstMengeDic.Add(dWkMwst, tmpValues);
                            }
                        }

                        #endregion
                    }
                    // Example: rows 3 x 10 and a corrected 2 x 5 at 0.19, plus 4 x 2.50 at 0.07,
                    // give 40 * 1.19 + 10 * 1.07 = 47.60 + 10.70 = 58.30.
                    foreach (var mwst in mwstMengeDic)
                    {
                        dBrutto += mwst.Value[1] * (mwst.Key + 1);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception raised after the connection is open makes the method return -1
                // instead of throwing; a failure to open the connection happens before the try and
                // throws.
                dBrutto = -1;
            }
            return Math.Round(dBrutto, 2);
        }

        /// <summary>
        /// Saves a BuWkInfoBase in the database with given heft id
        /// </summary>
        /// <param name="buWk"></param>
        /// <param name="sHEFT_ID"></param>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static BoolResult Save(BuWkInfoBase buWk, string sHEFT_ID, OdbcConnection odbcCon)
        {
            // Performs the same delete and re-insert as Save(BuWkInfo), with two differences: the
            // document link comes from sHEFT_ID instead of the object, and the corrected prices
            // and VAT factor are rounded to two decimals before they are stored.
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            BoolResult _Result = new BoolResult(true, string.Empty);

            #region delete
            // Deletes only the row under sHEFT_ID. Saving a position under a new document with
            // this overload leaves its row under the old RECH_HEFT_ID untouched.
            var delCommand = new OdbcCommand("DELETE FROM SYS_BU_WK WHERE RECH_HEFT_ID=? AND ID_BU_WK=?", odbcCon);
            delCommand.Parameters.AddWithValue("", sHEFT_ID);
            delCommand.Parameters.AddWithValue("", buWk.ID_BU_WK);
            delCommand.ExecuteNonQuery();
            #endregion
            try
            {
                #region insert
                // Uses the same column list and parameter order as the other Save. SaveToArc
                // shares this order apart from its extra RECH_HEFT_ID_ARC column.
                string updateString = @"INSERT INTO SYS_BU_WK (ID_BU_WK
                                                              ,RECH_HEFT_ID
                                                              ,UID_SPLIT
                                                              ,UID_WK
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
                                                              ,TIME_STAMP
                                                              ,STATE
                                                              ,LIEF_HEFT_ID
                                                              ,INT_LIEFERANT
                                                              ,EXT_LIEFERANT
                                                              ,MANDNR
                                                              ,KANZLEI
                                                              ,BETRIEBNR
                                                              ,FIBU
                                                              ,WE_DATUM
                                                              ,KORREKTUR_MENGE
                                                              ,KORREKTUR_MENGE_ART
                                                              ,KORREKTUR_BRUTTO_PREIS
                                                              ,KORREKTUR_NETTO_PREIS
                                                              ,KORREKTUR_MWST
                                                              ,MENGE_KORREKTUR_GRUND
                                                              ,PREIS_KORREKTUR_GRUND
                                                              ,MENGE_KORREKTUR_TEXT
                                                              ,PREIS_KORREKTUR_TEXT
                                                              ,MENGE_KORREKTUR_TYPE
                                                              ,PREIS_KORREKTUR_TYPE
                                                              ,WE_SCHEIN_NR
                                                              ,KORREKTUR_BRUTTO_PREIS_GESAMT
                                                              ,KORREKTUR_NETTO_PREIS_GESAMT
                                                              ,BRUTTO_PREIS_GESAMT
                                                              ,NETTO_PREIS_GESAMT
                                                              ,KONTENVORSCHLAG
) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


                var command = new OdbcCommand(updateString, odbcCon);

                command.Parameters.AddWithValue("ID_BU_WK", buWk.ID_BU_WK);
                command.Parameters.AddWithValue("RECH_HEFT_ID", sHEFT_ID);
                command.Parameters.AddWithValue("UID_SPLIT", buWk.UID_SPLIT ?? "");
                command.Parameters.AddWithValue("UID_WK", buWk.EXT_WE_ID);
                command.Parameters.AddWithValue("ID_CSV2ORDER", buWk.ID_CSV2ORDER);
                object tmpObj = buWk.EINLESE_DATUM;
                if (tmpObj != null && buWk.EINLESE_DATUM == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command.Parameters.AddWithValue("EINLESE_DATUM", tmpObj);
                command.Parameters.AddWithValue("EINLESER", string.IsNullOrEmpty(buWk.EINLESER) ? "" : buWk.EINLESER);
                command.Parameters.AddWithValue("QUELLE", string.IsNullOrEmpty(buWk.QUELLE) ? "" : buWk.QUELLE);
                command.Parameters.AddWithValue("INT_ARTIKEL_NR", string.IsNullOrEmpty(buWk.INT_ARTIKEL_NR) ? "" : buWk.INT_ARTIKEL_NR);
                command.Parameters.AddWithValue("INT_ARTIKEL_BEZ", string.IsNullOrEmpty(buWk.INT_ARTIKEL_BEZ) ? "" : buWk.INT_ARTIKEL_BEZ);
                command.Parameters.AddWithValue("MENGE", buWk.MENGE);
                command.Parameters.AddWithValue("MENGE_ART", string.IsNullOrEmpty(buWk.MENGE_ART) ? "" : buWk.MENGE_ART);
                command.Parameters.AddWithValue("NETTO_PREIS", buWk.NETTO_PREIS);
                command.Parameters.AddWithValue("BRUTTO_PREIS", buWk.BRUTTO_PREIS);
                command.Parameters.AddWithValue("MWST", buWk.MWST);
                command.Parameters.AddWithValue("EAN", string.IsNullOrEmpty(buWk.EAN) ? "" : buWk.EAN);
                command.Parameters.AddWithValue("PZN", string.IsNullOrEmpty(buWk.PZN) ? "" : buWk.PZN);
                command.Parameters.AddWithValue("EXT_ARTIKEL_NR", string.IsNullOrEmpty(buWk.EXT_ARTIKEL_NR) ? "" : buWk.EXT_ARTIKEL_NR);
                command.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", string.IsNullOrEmpty(buWk.EXT_ARTIKEL_BEZ) ? "" : buWk.EXT_ARTIKEL_BEZ);
                command.Parameters.AddWithValue("IDENT1", string.IsNullOrEmpty(buWk.IDENT1) ? "" : buWk.IDENT1);
                command.Parameters.AddWithValue("IDENT2", string.IsNullOrEmpty(buWk.IDENT2) ? "" : buWk.IDENT2);
                command.Parameters.AddWithValue("IDENT3", string.IsNullOrEmpty(buWk.IDENT3) ? "" : buWk.IDENT3);
                command.Parameters.AddWithValue("IDENT4", string.IsNullOrEmpty(buWk.IDENT4) ? "" : buWk.IDENT4);
                command.Parameters.AddWithValue("IDENT5", string.IsNullOrEmpty(buWk.IDENT5) ? "" : buWk.IDENT5);
                command.Parameters.AddWithValue("IDENT6", string.IsNullOrEmpty(buWk.IDENT6) ? "" : buWk.IDENT6);
                command.Parameters.AddWithValue("IDENT7", string.IsNullOrEmpty(buWk.IDENT7) ? "" : buWk.IDENT7);
                command.Parameters.AddWithValue("IDENT8", string.IsNullOrEmpty(buWk.IDENT8) ? "" : buWk.IDENT8);
                command.Parameters.AddWithValue("IDENT9", string.IsNullOrEmpty(buWk.IDENT9) ? "" : buWk.IDENT9);
                tmpObj = buWk.BESTELL_DATUM;
                if (tmpObj != null && buWk.BESTELL_DATUM == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command.Parameters.AddWithValue("BESTELL_DATUM", tmpObj);
                command.Parameters.AddWithValue("BESTELLER", string.IsNullOrEmpty(buWk.BESTELLER) ? "" : buWk.BESTELLER);
                command.Parameters.AddWithValue("ORIGIN", string.IsNullOrEmpty(buWk.ORIGIN) ? "" : buWk.ORIGIN);
                tmpObj = buWk.TIME_STAMP;
                if (tmpObj != null && buWk.TIME_STAMP == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command.Parameters.AddWithValue("TIME_STAMP", tmpObj);
                command.Parameters.AddWithValue("STATE", buWk.LINK_STATE);
                command.Parameters.AddWithValue("LIEF_HEFT_ID", string.IsNullOrEmpty(buWk.LIEF_HEFT_ID) ? "" : buWk.LIEF_HEFT_ID);
                command.Parameters.AddWithValue("INT_LIEFERANT", buWk.INT_LIEFERANT);
                command.Parameters.AddWithValue("EXT_LIEFERANT", string.IsNullOrEmpty(buWk.EXT_LIEFERANT) ? "" : buWk.EXT_LIEFERANT);
                command.Parameters.AddWithValue("MANDNR", buWk.MANDNR);
                command.Parameters.AddWithValue("KANZLEI", buWk.KANZLEI);
                command.Parameters.AddWithValue("BETRIEBNR", buWk.BETRIEBNR);
                command.Parameters.AddWithValue("FIBU", buWk.FIBU);
                // A missing goods-receipt date (MinValue) becomes NULL, like the other dates above.
                command.Parameters.AddWithValue("WE_DATUM", buWk.WE_DATUM == DateTime.MinValue ? DBNull.Value : (object)buWk.WE_DATUM);
                // Rounding applies only to the stored corrected prices and VAT; the totals below
                // are computed from the unrounded object values. Example: KORREKTUR_NETTO_PREIS
                // 1.234 and MENGE 10 store a unit price of 1.23 but a corrected net total of
                // 12.34.
                command.Parameters.AddWithValue("KORREKTUR_MENGE", buWk.KORREKTUR_MENGE == null ? DBNull.Value : (object)Convert.ToDouble(buWk.KORREKTUR_MENGE));
                command.Parameters.AddWithValue("KORREKTUR_MENGE_ART", buWk.KORREKTUR_MENGE_ART == null ? DBNull.Value : (object)buWk.KORREKTUR_MENGE_ART);
                command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS", buWk.KORREKTUR_BRUTTO_PREIS == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(buWk.KORREKTUR_BRUTTO_PREIS), 2));
                command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS", buWk.KORREKTUR_NETTO_PREIS == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(buWk.KORREKTUR_NETTO_PREIS), 2));
                command.Parameters.AddWithValue("KORREKTUR_MWST", buWk.KORREKTUR_MWST == null ? DBNull.Value : (object)Math.Round(Convert.ToDouble(buWk.KORREKTUR_MWST), 2));
                command.Parameters.AddWithValue("MENGE_KORREKTUR_GRUND", string.IsNullOrEmpty(buWk.MENGE_KORREKTUR_GRUND) ? "" : buWk.MENGE_KORREKTUR_GRUND);
                command.Parameters.AddWithValue("PREIS_KORREKTUR_GRUND", string.IsNullOrEmpty(buWk.PREIS_KORREKTUR_GRUND) ? "" : buWk.PREIS_KORREKTUR_GRUND);
                command.Parameters.AddWithValue("MENGE_KORREKTUR_TEXT", string.IsNullOrEmpty(buWk.MENGE_KORREKTUR_TEXT) ? "" : buWk.MENGE_KORREKTUR_TEXT);
                command.Parameters.AddWithValue("PREIS_KORREKTUR_TEXT", string.IsNullOrEmpty(buWk.PREIS_KORREKTUR_TEXT) ? "" : buWk.PREIS_KORREKTUR_TEXT);
                command.Parameters.AddWithValue("MENGE_KORREKTUR_TYPE", buWk.MENGE_KORREKTUR_TYPE);
                command.Parameters.AddWithValue("PREIS_KORREKTUR_TYPE", buWk.PREIS_KORREKTUR_TYPE);
                command.Parameters.AddWithValue("WE_SCHEIN_NR", buWk.WE_SCHEIN_NR);
                var aCorrectValues = CalcCorrectGesamtValuesPerPosition(buWk);
                var aValues = CalcGesamtValuesPerPosition(buWk);
                command.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", aCorrectValues.Value == null ? DBNull.Value : (object)aCorrectValues.Value);
                command.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", aCorrectValues.Key == null ? DBNull.Value : (object)aCorrectValues.Key);
                command.Parameters.AddWithValue("BRUTTO_PREIS_GESAMT", aValues.Value);
                command.Parameters.AddWithValue("NETTO_PREIS_GESAMT", aValues.Key);
                command.Parameters.AddWithValue("KONTENVORSCHLAG", buWk.KONTENVORSCHLAG);
                command.ExecuteNonQuery();
                #endregion
            }
            catch (Exception exc)
            {
                _Result.Result = false;
                _Result.Error = new CManageError(exc.ToString());
            }

            return _Result;
        }

        /// <summary>
        /// returns the sys_bu_wk entry with given id. If it not exists then null
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static BuWkInfoBase GetByUID(string uid, OdbcConnection conn)
        {
            // Returns null when no row has this ID_BU_WK; if several rows share it, only the first
            // one the driver returns is used. The connection is neither opened nor closed here.
            BuWkInfoBase info = null;
            using (OdbcCommand command = new OdbcCommand("select * from SYS_BU_WK where ID_BU_WK=?", conn))
            {
                command.Parameters.AddWithValue("", uid);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var tmpInfo = new BuWkInfoBase();
                        SetBuWkInfoBaseProps(reader, tmpInfo);
                        info = tmpInfo;
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// fills the given BuWkInfoBase with the values of the current row of the OdbcReader.
        /// </summary>
        /// <param name="odbcReader"></param>
        /// <param name="buwkInfo"></param>
        /// <returns></returns>
        public static BuWkInfoBase SetBuWkInfoBaseProps(OdbcDataReader odbcReader, BuWkInfoBase buwkInfo)
        {
            // Fills the correction and total fields and leaves the rest to
            // SetBuWkInfoPropsFromReader. The reader must stand on a row (Read() returned true)
            // and the result set must contain every named column, or the indexer throws; a NULL
            // ID_BU_WK or UID_SPLIT becomes an empty string through DBNull.ToString().
            buwkInfo.ID_BU_WK = odbcReader["ID_BU_WK"].ToString();
            buwkInfo.UID_SPLIT = odbcReader["UID_SPLIT"].ToString();
            buwkInfo.TIME_STAMP = CDbFunctions.ConvertDBValueSafe<DateTime>(odbcReader["TIME_STAMP"], DateTime.MinValue, true);
            buwkInfo.LINK_STATE = CDbFunctions.ConvertDBValueSafe<LINK_TYPE>(odbcReader["STATE"], LINK_TYPE.UNLINKED, true);
            // Nullable correction values map NULL to null, the same "not corrected" marker that
            // the calculations and writers use.
            buwkInfo.KORREKTUR_MENGE = odbcReader["KORREKTUR_MENGE"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["KORREKTUR_MENGE"]) : null;
            // KORREKTUR_MENGE_ART reads NULL as an empty string, and the writers store that string
            // as '' instead of NULL.
            buwkInfo.KORREKTUR_MENGE_ART = odbcReader["KORREKTUR_MENGE_ART"] == DBNull.Value ? "" : odbcReader["KORREKTUR_MENGE_ART"].ToString();
            buwkInfo.KORREKTUR_NETTO_PREIS = odbcReader["KORREKTUR_NETTO_PREIS"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["KORREKTUR_NETTO_PREIS"]) : null;
            buwkInfo.KORREKTUR_BRUTTO_PREIS = odbcReader["KORREKTUR_BRUTTO_PREIS"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["KORREKTUR_BRUTTO_PREIS"]) : null;
            buwkInfo.KORREKTUR_MWST = odbcReader["KORREKTUR_MWST"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["KORREKTUR_MWST"]) : null;
            // The reason labels and texts come back as null for NULL. The writers turn null into
            // '', so after one save and load they are empty strings.
            buwkInfo.MENGE_KORREKTUR_GRUND = odbcReader["MENGE_KORREKTUR_GRUND"] == DBNull.Value ? null : odbcReader["MENGE_KORREKTUR_GRUND"].ToString();
            buwkInfo.PREIS_KORREKTUR_GRUND = odbcReader["PREIS_KORREKTUR_GRUND"] == DBNull.Value ? null : odbcReader["PREIS_KORREKTUR_GRUND"].ToString();
            buwkInfo.MENGE_KORREKTUR_TEXT = odbcReader["MENGE_KORREKTUR_TEXT"] == DBNull.Value ? null : odbcReader["MENGE_KORREKTUR_TEXT"].ToString();
            buwkInfo.PREIS_KORREKTUR_TEXT = odbcReader["PREIS_KORREKTUR_TEXT"] == DBNull.Value ? null : odbcReader["PREIS_KORREKTUR_TEXT"].ToString();
            // The stored value is unboxed straight to the enum, which works only when the driver
            // returns the column as a boxed Int32; any other numeric type throws
            // InvalidCastException.
            buwkInfo.PREIS_KORREKTUR_TYPE = odbcReader["PREIS_KORREKTUR_TYPE"] == DBNull.Value ? CORRECTION_REASON.NONE : (CORRECTION_REASON)odbcReader["PREIS_KORREKTUR_TYPE"];
            buwkInfo.MENGE_KORREKTUR_TYPE = odbcReader["MENGE_KORREKTUR_TYPE"] == DBNull.Value ? CORRECTION_REASON.NONE : (CORRECTION_REASON)odbcReader["MENGE_KORREKTUR_TYPE"];
            buwkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT = odbcReader["KORREKTUR_BRUTTO_PREIS_GESAMT"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["KORREKTUR_BRUTTO_PREIS_GESAMT"]) : null;
            buwkInfo.KORREKTUR_NETTO_PREIS_GESAMT = odbcReader["KORREKTUR_NETTO_PREIS_GESAMT"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["KORREKTUR_NETTO_PREIS_GESAMT"]) : null;
            // These totals are nullable on the object, although the Save methods write plain
            // numbers into BRUTTO_PREIS_GESAMT and NETTO_PREIS_GESAMT.
            buwkInfo.BRUTTO_PREIS_GESAMT = odbcReader["BRUTTO_PREIS_GESAMT"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["BRUTTO_PREIS_GESAMT"]) : null;
            buwkInfo.NETTO_PREIS_GESAMT = odbcReader["NETTO_PREIS_GESAMT"] != DBNull.Value ? (double?)Convert.ToDouble(odbcReader["NETTO_PREIS_GESAMT"]) : null;
            // Called last so both mappings fill the same object; the method returns the object it
            // was given.
            SetBuWkInfoPropsFromReader(odbcReader, buwkInfo);

            return buwkInfo;
        }

        public static void SetBuWkInfoPropsFromReader(OdbcDataReader _OdbcReader, BuWkInfoBase _BuWkInfo)
        {
            // Maps the remaining columns, turning NULL into an empty string, 0 or
            // DateTime.MinValue. The date columns pass through ToString and Convert.ToDateTime,
            // both of which use the current culture's date format.
            _BuWkInfo.ID_CSV2ORDER = (_OdbcReader["ID_CSV2ORDER"] == DBNull.Value) ? string.Empty : _OdbcReader["ID_CSV2ORDER"].ToString();
            _BuWkInfo.EINLESE_DATUM = (_OdbcReader["EINLESE_DATUM"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(_OdbcReader["EINLESE_DATUM"].ToString());
            _BuWkInfo.EINLESER = (_OdbcReader["EINLESER"] == DBNull.Value) ? string.Empty : _OdbcReader["EINLESER"].ToString();
            _BuWkInfo.QUELLE = (_OdbcReader["QUELLE"] == DBNull.Value) ? string.Empty : _OdbcReader["QUELLE"].ToString();
            _BuWkInfo.INT_ARTIKEL_NR = (_OdbcReader["INT_ARTIKEL_NR"] == DBNull.Value) ? string.Empty : _OdbcReader["INT_ARTIKEL_NR"].ToString();
            _BuWkInfo.INT_ARTIKEL_BEZ = (_OdbcReader["INT_ARTIKEL_BEZ"] == DBNull.Value) ? string.Empty : _OdbcReader["INT_ARTIKEL_BEZ"].ToString();
            _BuWkInfo.MENGE = CDbFunctions.ConvertDBValueSafe<double>(_OdbcReader["MENGE"], 0.0, true);
            _BuWkInfo.MENGE_ART = (_OdbcReader["MENGE_ART"] == DBNull.Value) ? string.Empty : _OdbcReader["MENGE_ART"].ToString();
            _BuWkInfo.NETTO_PREIS = (_OdbcReader["NETTO_PREIS"] == DBNull.Value) ? 0.0 : Convert.ToDouble(_OdbcReader["NETTO_PREIS"].ToString());
            _BuWkInfo.BRUTTO_PREIS = (_OdbcReader["BRUTTO_PREIS"] == DBNull.Value) ? 0.0 : Convert.ToDouble(_OdbcReader["BRUTTO_PREIS"].ToString());
            _BuWkInfo.MWST = (_OdbcReader["MWST"] == DBNull.Value) ? 0.0 : Convert.ToDouble(_OdbcReader["MWST"].ToString());
            _BuWkInfo.EAN = (_OdbcReader["EAN"] == DBNull.Value) ? string.Empty : _OdbcReader["EAN"].ToString();
            _BuWkInfo.PZN = (_OdbcReader["PZN"] == DBNull.Value) ? string.Empty : _OdbcReader["PZN"].ToString();
            _BuWkInfo.EXT_ARTIKEL_BEZ = (_OdbcReader["EXT_ARTIKEL_BEZ"] == DBNull.Value) ? string.Empty : _OdbcReader["EXT_ARTIKEL_BEZ"].ToString();
            _BuWkInfo.EXT_ARTIKEL_NR = (_OdbcReader["EXT_ARTIKEL_NR"] == DBNull.Value) ? string.Empty : _OdbcReader["EXT_ARTIKEL_NR"].ToString();
            _BuWkInfo.IDENT1 = (_OdbcReader["IDENT1"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT1"].ToString();
            _BuWkInfo.IDENT2 = (_OdbcReader["IDENT2"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT2"].ToString();
            _BuWkInfo.IDENT3 = (_OdbcReader["IDENT3"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT3"].ToString();
            _BuWkInfo.IDENT4 = (_OdbcReader["IDENT4"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT4"].ToString();
            _BuWkInfo.IDENT5 = (_OdbcReader["IDENT5"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT5"].ToString();
            _BuWkInfo.IDENT6 = (_OdbcReader["IDENT6"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT6"].ToString();
            _BuWkInfo.IDENT7 = (_OdbcReader["IDENT7"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT7"].ToString();
            _BuWkInfo.IDENT8 = (_OdbcReader["IDENT8"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT8"].ToString();
            _BuWkInfo.IDENT9 = (_OdbcReader["IDENT9"] == DBNull.Value) ? string.Empty : _OdbcReader["IDENT9"].ToString();
            _BuWkInfo.BESTELL_DATUM = (_OdbcReader["BESTELL_DATUM"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(_OdbcReader["BESTELL_DATUM"].ToString());
            _BuWkInfo.BESTELLER = (_OdbcReader["BESTELLER"] == DBNull.Value) ? string.Empty : _OdbcReader["BESTELLER"].ToString();
            _BuWkInfo.ORIGIN = (_OdbcReader["ORIGIN"] == DBNull.Value) ? string.Empty : _OdbcReader["ORIGIN"].ToString();
            _BuWkInfo.LIEF_HEFT_ID = (_OdbcReader["LIEF_HEFT_ID"] == DBNull.Value) ? string.Empty : _OdbcReader["LIEF_HEFT_ID"].ToString();
            // INT_LIEFERANT is unboxed directly as long with no NULL check, so a NULL, or a column
            // the driver returns as another type, throws InvalidCastException.
            _BuWkInfo.INT_LIEFERANT = (long)_OdbcReader["INT_LIEFERANT"];
            _BuWkInfo.EXT_LIEFERANT = (_OdbcReader["EXT_LIEFERANT"] == DBNull.Value) ? string.Empty : _OdbcReader["EXT_LIEFERANT"].ToString();
            // The int columns are unboxed directly, so the driver must return them as Int32; a
            // NULL is mapped to 0 before the cast.
            _BuWkInfo.FIBU = (_OdbcReader["FIBU"] == DBNull.Value) ? 0 : (int)_OdbcReader["FIBU"];
            _BuWkInfo.MANDNR = (_OdbcReader["MANDNR"] == DBNull.Value) ? 0 : (int)_OdbcReader["MANDNR"];
            _BuWkInfo.BETRIEBNR = (_OdbcReader["BETRIEBNR"] == DBNull.Value) ? 0 : (int)_OdbcReader["BETRIEBNR"];
            _BuWkInfo.KANZLEI = (_OdbcReader["KANZLEI"] == DBNull.Value) ? 0 : (int)_OdbcReader["KANZLEI"];
            _BuWkInfo.WE_DATUM = (_OdbcReader["WE_DATUM"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(_OdbcReader["WE_DATUM"].ToString());
            // UID_WK feeds EXT_WE_ID, the reverse of what the writers do; a NULL becomes an empty
            // string through ToString.
            _BuWkInfo.EXT_WE_ID = _OdbcReader["UID_WK"].ToString();
            _BuWkInfo.WE_SCHEIN_NR = (_OdbcReader["WE_SCHEIN_NR"] == DBNull.Value) ? string.Empty : _OdbcReader["WE_SCHEIN_NR"].ToString();
            // A NULL becomes 0, and CreateSplitEntries looks up an account only for values above
            // 0.
            _BuWkInfo.KONTENVORSCHLAG = _OdbcReader["KONTENVORSCHLAG"] == DBNull.Value ? 0 : (long)_OdbcReader["KONTENVORSCHLAG"];
        }

        public static StringArrayResult DeleteByDocUID(string DocUID, OdbcConnection OdbcCon)
        {
            // Returns the UID_WK of every row of the document (an empty string for NULL) and
            // deletes each row together with its split marks. The array is filled even on failure
            // and then holds the UIDs collected up to that point.
            if (OdbcCon.State != ConnectionState.Open)
                OdbcCon.Open();

            List<string> lstUIDs = new List<string>();

            StringArrayResult res = new StringArrayResult();
            try
            {
                var command = new OdbcCommand("SELECT ID_BU_WK ,UID_WK FROM SYS_BU_WK WHERE RECH_HEFT_ID=?", OdbcCon);
                command.Parameters.AddWithValue("HEFT_ID", DocUID);

                // The context supplies the connection string for the separate connection opened
                // per row below.
                CConnectionContext info = new CConnectionContext();
                info.Init(null, null);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lstUIDs.Add(reader["UID_WK"] == DBNull.Value ? string.Empty : reader["UID_WK"].ToString());

                        // Each row is deleted on its own new connection built from info.ConnStrUD,
                        // while the reader on OdbcCon stays open. Delete opens that connection,
                        // and the using block closes it after each row.
                        using (OdbcConnection conn = new OdbcConnection(info.ConnStrUD))
                        {
                            Delete(reader["ID_BU_WK"].ToString(), conn);
                        }
                    }
                }
                res.Result = lstUIDs.ToArray();
                res.Error = null;
            }
            catch (Exception exc)
            {
                // On failure, the UIDs gathered so far are still returned, together with the full
                // exception text.
                res.Result = lstUIDs.ToArray();
                res.Error = new CManageError(exc.ToString());
            }
            return res;
        }

        /// <summary>
        /// saves the position with the given id into the arc table id
        /// </summary>
        /// <param name="buWk"></param>
        /// <param name="sHEFT_ID"></param>
        /// <param name="sArchiveDocUID"></param>
        /// <param name="OdbcCon"></param>
        /// <returns></returns>
        public static bool SaveToArc(BuWkInfoBase buWk, string sHEFT_ID, string sArchiveDocUID, OdbcConnection OdbcCon)
        {
            // Copies one row into SYS_BU_WK_ARC under the archive document sArchiveDocUID and
            // keeps sHEFT_ID in RECH_HEFT_ID. Unlike Save, the delete also sits inside the try, so
            // every failure returns false without details.
            bool bResult = true;
            try
            {
                if (OdbcCon.State != ConnectionState.Open)
                    OdbcCon.Open();

                // The archive delete matches ID_BU_WK alone, so archiving a position again
                // replaces its earlier archive row, whichever document that row belonged to.
                var command = new OdbcCommand("DELETE FROM SYS_BU_WK_ARC WHERE ID_BU_WK=?", OdbcCon);

                command.Parameters.AddWithValue("", buWk.ID_BU_WK);
                command.ExecuteNonQuery();

                #region insert
                // Uses the same columns as the SYS_BU_WK insert plus RECH_HEFT_ID_ARC after STATE.
                // The parameters below add it at that same position.
                string updateString = @"INSERT INTO SYS_BU_WK_ARC (ID_BU_WK
                                                              ,RECH_HEFT_ID
                                                              ,UID_SPLIT
                                                              ,UID_WK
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
                                                              ,TIME_STAMP
                                                              ,STATE
                                                              ,RECH_HEFT_ID_ARC
                                                              ,LIEF_HEFT_ID
                                                              ,INT_LIEFERANT
                                                              ,EXT_LIEFERANT
                                                              ,MANDNR
                                                              ,KANZLEI
                                                              ,BETRIEBNR
                                                              ,FIBU
                                                              ,WE_DATUM
                                                              ,KORREKTUR_MENGE
                                                              ,KORREKTUR_MENGE_ART
                                                              ,KORREKTUR_BRUTTO_PREIS
                                                              ,KORREKTUR_NETTO_PREIS
                                                              ,KORREKTUR_MWST
                                                              ,MENGE_KORREKTUR_GRUND
                                                              ,PREIS_KORREKTUR_GRUND
                                                              ,MENGE_KORREKTUR_TEXT
                                                              ,PREIS_KORREKTUR_TEXT
                                                              ,MENGE_KORREKTUR_TYPE
                                                              ,PREIS_KORREKTUR_TYPE
                                                              ,WE_SCHEIN_NR
                                                              ,KORREKTUR_BRUTTO_PREIS_GESAMT
                                                              ,KORREKTUR_NETTO_PREIS_GESAMT
                                                              ,BRUTTO_PREIS_GESAMT
                                                              ,NETTO_PREIS_GESAMT
                                                              ,KONTENVORSCHLAG
) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


                var command1 = new OdbcCommand(updateString, OdbcCon);

                command1.Parameters.AddWithValue("ID_BU_WK", buWk.ID_BU_WK);
                command1.Parameters.AddWithValue("RECH_HEFT_ID", sHEFT_ID);
                command1.Parameters.AddWithValue("UID_SPLIT", buWk.UID_SPLIT ?? "");
                command1.Parameters.AddWithValue("UID_WK", buWk.EXT_WE_ID);
                command1.Parameters.AddWithValue("ID_CSV2ORDER", buWk.ID_CSV2ORDER);
                object tmpObj = buWk.EINLESE_DATUM;
                if (tmpObj != null && buWk.EINLESE_DATUM == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command1.Parameters.AddWithValue("EINLESE_DATUM", tmpObj);
                command1.Parameters.AddWithValue("EINLESER", string.IsNullOrEmpty(buWk.EINLESER) ? "" : buWk.EINLESER);
                command1.Parameters.AddWithValue("QUELLE", string.IsNullOrEmpty(buWk.QUELLE) ? "" : buWk.QUELLE);
                command1.Parameters.AddWithValue("INT_ARTIKEL_NR", string.IsNullOrEmpty(buWk.INT_ARTIKEL_NR) ? "" : buWk.INT_ARTIKEL_NR);
                command1.Parameters.AddWithValue("INT_ARTIKEL_BEZ", string.IsNullOrEmpty(buWk.INT_ARTIKEL_BEZ) ? "" : buWk.INT_ARTIKEL_BEZ);
                command1.Parameters.AddWithValue("MENGE", buWk.MENGE);
                command1.Parameters.AddWithValue("MENGE_ART", string.IsNullOrEmpty(buWk.MENGE_ART) ? "" : buWk.MENGE_ART);
                command1.Parameters.AddWithValue("NETTO_PREIS", buWk.NETTO_PREIS);
                command1.Parameters.AddWithValue("BRUTTO_PREIS", buWk.BRUTTO_PREIS);
                command1.Parameters.AddWithValue("MWST", buWk.MWST);
                command1.Parameters.AddWithValue("EAN", string.IsNullOrEmpty(buWk.EAN) ? "" : buWk.EAN);
                command1.Parameters.AddWithValue("PZN", string.IsNullOrEmpty(buWk.PZN) ? "" : buWk.PZN);
                command1.Parameters.AddWithValue("EXT_ARTIKEL_NR", string.IsNullOrEmpty(buWk.EXT_ARTIKEL_NR) ? "" : buWk.EXT_ARTIKEL_NR);
                command1.Parameters.AddWithValue("EXT_ARTIKEL_BEZ", string.IsNullOrEmpty(buWk.EXT_ARTIKEL_BEZ) ? "" : buWk.EXT_ARTIKEL_BEZ);
                command1.Parameters.AddWithValue("IDENT1", string.IsNullOrEmpty(buWk.IDENT1) ? "" : buWk.IDENT1);
                command1.Parameters.AddWithValue("IDENT2", string.IsNullOrEmpty(buWk.IDENT2) ? "" : buWk.IDENT2);
                command1.Parameters.AddWithValue("IDENT3", string.IsNullOrEmpty(buWk.IDENT3) ? "" : buWk.IDENT3);
                command1.Parameters.AddWithValue("IDENT4", string.IsNullOrEmpty(buWk.IDENT4) ? "" : buWk.IDENT4);
                command1.Parameters.AddWithValue("IDENT5", string.IsNullOrEmpty(buWk.IDENT5) ? "" : buWk.IDENT5);
                command1.Parameters.AddWithValue("IDENT6", string.IsNullOrEmpty(buWk.IDENT6) ? "" : buWk.IDENT6);
                command1.Parameters.AddWithValue("IDENT7", string.IsNullOrEmpty(buWk.IDENT7) ? "" : buWk.IDENT7);
                command1.Parameters.AddWithValue("IDENT8", string.IsNullOrEmpty(buWk.IDENT8) ? "" : buWk.IDENT8);
                command1.Parameters.AddWithValue("IDENT9", string.IsNullOrEmpty(buWk.IDENT9) ? "" : buWk.IDENT9);
                tmpObj = buWk.BESTELL_DATUM;
                if (tmpObj != null && buWk.BESTELL_DATUM == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command1.Parameters.AddWithValue("BESTELL_DATUM", tmpObj);
                command1.Parameters.AddWithValue("BESTELLER", string.IsNullOrEmpty(buWk.BESTELLER) ? "" : buWk.BESTELLER);
                command1.Parameters.AddWithValue("ORIGIN", string.IsNullOrEmpty(buWk.ORIGIN) ? "" : buWk.ORIGIN);
                tmpObj = buWk.TIME_STAMP;
                if (tmpObj != null && buWk.TIME_STAMP == DateTime.MinValue)
                    tmpObj = DBNull.Value;
                command1.Parameters.AddWithValue("TIME_STAMP", tmpObj);
                command1.Parameters.AddWithValue("STATE", buWk.LINK_STATE);
                // The archive document link, which LoadFromArc and HasArcValues search by.
                command1.Parameters.AddWithValue("RECH_HEFT_ID_ARC", sArchiveDocUID);
                command1.Parameters.AddWithValue("LIEF_HEFT_ID", string.IsNullOrEmpty(buWk.LIEF_HEFT_ID) ? "" : buWk.LIEF_HEFT_ID);
                command1.Parameters.AddWithValue("INT_LIEFERANT", buWk.INT_LIEFERANT);
                command1.Parameters.AddWithValue("EXT_LIEFERANT", string.IsNullOrEmpty(buWk.EXT_LIEFERANT) ? "" : buWk.EXT_LIEFERANT);
                command1.Parameters.AddWithValue("MANDNR", buWk.MANDNR);
                command1.Parameters.AddWithValue("KANZLEI", buWk.KANZLEI);
                command1.Parameters.AddWithValue("BETRIEBNR", buWk.BETRIEBNR);
                command1.Parameters.AddWithValue("FIBU", buWk.FIBU);
                command1.Parameters.AddWithValue("WE_DATUM", buWk.WE_DATUM == DateTime.MinValue ? DBNull.Value : (object)buWk.WE_DATUM);
                command1.Parameters.AddWithValue("KORREKTUR_MENGE", (buWk.KORREKTUR_MENGE == null) ? DBNull.Value : (object)Convert.ToDouble(buWk.KORREKTUR_MENGE));
                command1.Parameters.AddWithValue("KORREKTUR_MENGE_ART", (buWk.KORREKTUR_MENGE_ART == null) ? DBNull.Value : (object)buWk.KORREKTUR_MENGE_ART);
                command1.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS", (buWk.KORREKTUR_BRUTTO_PREIS == null) ? DBNull.Value : (object)Math.Round(Convert.ToDouble(buWk.KORREKTUR_BRUTTO_PREIS), 2));
                command1.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS", (buWk.KORREKTUR_NETTO_PREIS == null) ? DBNull.Value : (object)Math.Round(Convert.ToDouble(buWk.KORREKTUR_NETTO_PREIS), 2));
                command1.Parameters.AddWithValue("KORREKTUR_MWST", (buWk.KORREKTUR_MWST == null) ? DBNull.Value : (object)Math.Round(Convert.ToDouble(buWk.KORREKTUR_MWST), 2));
                command1.Parameters.AddWithValue("MENGE_KORREKTUR_GRUND", string.IsNullOrEmpty(buWk.MENGE_KORREKTUR_GRUND) ? "" : buWk.MENGE_KORREKTUR_GRUND);
                command1.Parameters.AddWithValue("PREIS_KORREKTUR_GRUND", string.IsNullOrEmpty(buWk.PREIS_KORREKTUR_GRUND) ? "" : buWk.PREIS_KORREKTUR_GRUND);
                command1.Parameters.AddWithValue("MENGE_KORREKTUR_TEXT", string.IsNullOrEmpty(buWk.MENGE_KORREKTUR_TEXT) ? "" : buWk.MENGE_KORREKTUR_TEXT);
                command1.Parameters.AddWithValue("PREIS_KORREKTUR_TEXT", string.IsNullOrEmpty(buWk.PREIS_KORREKTUR_TEXT) ? "" : buWk.PREIS_KORREKTUR_TEXT);
                command1.Parameters.AddWithValue("MENGE_KORREKTUR_TYPE", buWk.MENGE_KORREKTUR_TYPE);
                command1.Parameters.AddWithValue("PREIS_KORREKTUR_TYPE", buWk.PREIS_KORREKTUR_TYPE);
                command1.Parameters.AddWithValue("WE_SCHEIN_NR", buWk.WE_SCHEIN_NR);
                // Totals are recomputed from the object exactly as in Save, so the archive row
                // gets the same zero base totals for a price-corrected position.
                var aCorrectValues = CalcCorrectGesamtValuesPerPosition(buWk);
                var aValues = CalcGesamtValuesPerPosition(buWk);
                command1.Parameters.AddWithValue("KORREKTUR_BRUTTO_PREIS_GESAMT", aCorrectValues.Value == null ? DBNull.Value : (object)aCorrectValues.Value);
                command1.Parameters.AddWithValue("KORREKTUR_NETTO_PREIS_GESAMT", aCorrectValues.Key == null ? DBNull.Value : (object)aCorrectValues.Key);
                command1.Parameters.AddWithValue("BRUTTO_PREIS_GESAMT", aValues.Value);
                command1.Parameters.AddWithValue("NETTO_PREIS_GESAMT", aValues.Key);
                command1.Parameters.AddWithValue("KONTENVORSCHLAG", buWk.KONTENVORSCHLAG);
                command1.ExecuteNonQuery();
                #endregion
            }
            catch
            {
                return false;
            }
            return bResult;
        }

        public static BuWkInfoBase[] LoadFromArc(string ArcUID, OdbcConnection OdbcCon, ref bool Result)
        {
            List<BuWkInfoBase> lstRes = new List<BuWkInfoBase>();
            // Reads all archived rows of one archive document. Result is set to true first; a row
            // that fails to map sets it to false and is skipped while reading continues, so a
            // false Result can come with a partial array.
            var command = new OdbcCommand("SELECT * FROM SYS_BU_WK_ARC WHERE RECH_HEFT_ID_ARC = ?", OdbcCon);
            command.Parameters.AddWithValue("", ArcUID);
            Result = true;
            // The command is built before the connection is opened; only ExecuteReader needs it
            // open. Exceptions from opening or executing are not caught here and reach the caller.
            if (OdbcCon.State != ConnectionState.Open)
                OdbcCon.Open();

            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    try
                    {
                        BuWkInfoBase buWkInfo = new BuWkInfoBase();
                        BuWkInfoBase buWkInfoAsBase = new BuWkInfoBase();
                        SetBuWkInfoBaseProps(reader, buWkInfoAsBase);
                        buWkInfo = buWkInfoAsBase;
                        lstRes.Add(buWkInfo);
                    }
                    catch (Exception)
                    {
                        Result = false;
                    }
                }
                // Returning inside the using block still disposes the reader before the array
                // reaches the caller.
                return lstRes.ToArray();
            }
        }

        /// <summary>
        /// Prueft, ob die Datenbank fuer den UID des Heftes Eintraege enthaelt
        /// </summary>
        /// <param name="ArcUID"></param>
        /// <param name="OdbcCon"></param>
        /// <returns></returns>
        public static BoolResult HasArcValues(string ArcUID, OdbcConnection OdbcCon)
        {
            // Counts the archived rows of the archive document. The result is true only when the
            // count parses as an int above zero.
            var command = new OdbcCommand("SELECT count(*) FROM SYS_BU_WK_ARC WHERE RECH_HEFT_ID_ARC = ?", OdbcCon);
            command.Parameters.AddWithValue("", ArcUID);

            BoolResult res = new BoolResult();

            if (OdbcCon.State != ConnectionState.Open)
                OdbcCon.Open();
            try
            {
                int iResult = 0;

                // ExecuteScalar yields the first column of the first row. The count is parsed from
                // its text form, so any numeric type the driver returns works.
                object objectResult = command.ExecuteScalar();
                if (objectResult != null)
                {
                    res.Result = Int32.TryParse(objectResult.ToString(), out iResult) && iResult > 0;
                }
                else
                {
                    res.Result = false;
                }
            }
            catch (Exception exc)
            {
                res.Result = false;
                // Failures are returned with the exception attached rather than thrown; the
                // message is a fixed German text.
                res.Error = new CManageError("Ein Fehler in BuWk.HasArcValues aufgetreten.", exc);
            }
            return res;
        }

        public static BoolResult CreateSplitEntries(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu,
            string sHeftID, OdbcConnection con, BuWkInfoBase[] buWkBaseInfos,
            out UAManagement.Fibu.SysBuSplitInfo[] createdSplitInfos)
        {
            // nX = -1 sets the sign: NETTO and BRUTTO of every split become negative and MWST
            // stays positive, whatever sign the source values had, because Math.Abs is applied
            // first.
            int nX = -1;
            double dNetto, dBrutto, dMwst;
            BoolResult boolResult = new BoolResult(true);
            // createdSplitInfos is assigned only after the loop completes, so it stays null when
            // an exception occurs.
            createdSplitInfos = null;
            List<UAManagement.Fibu.SysBuSplitInfo> createdSplits = new List<Fibu.SysBuSplitInfo>();
            try
            {
                foreach (var info in buWkBaseInfos)
                {
                    UAManagement.Fibu.SysBuSplitInfo spInfo = new Fibu.SysBuSplitInfo();
                    spInfo.HEFT_ID = sHeftID;
                    // Each split gets a new GUID in 'N' format: 32 hex digits without dashes, here
                    // upper-cased.
                    spInfo.BU_SPLIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
                    spInfo.BUTEXT = "";

                    // NETTO receives the unit net price (corrected or original) from GetBU_Values,
                    // while BRUTTO receives the gross total of the position. Example: corrected
                    // net 10, corrected gross total 35.70 and VAT 0.19 give NETTO -10, BRUTTO
                    // -35.70 and MWST 0.19.
                    GetBU_Values(info, out dNetto, out dMwst, out dBrutto);
                    spInfo.NETTO = Math.Abs(dNetto) * nX;
                    spInfo.MWST = Math.Abs(dMwst);
                    spInfo.BRUTTO = Math.Abs(dBrutto) * nX;

                    // A positive KONTENVORSCHLAG is looked up through SachKonto.GetById with the
                    // four number arguments. Its number and BEZEICHNUNG are taken only when a
                    // result without an error comes back.
                    if (info.KONTENVORSCHLAG > 0)
                    {
                        var sKontoInfo = UAManagement.Fibu.SachKonto.GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, info.KONTENVORSCHLAG, con);
                        if (sKontoInfo != null && sKontoInfo.Error == null)
                        {
                            spInfo.GKONTO = info.KONTENVORSCHLAG;
                            spInfo.GKONTO_BEZ_ = sKontoInfo.BEZEICHNUNG;
                        }
                    }
                    BoolResult bRes;
                    // Suggestions are requested for spInfo.BUTEXT and the document. A successful
                    // result with at least one entry overrides GKONTO and fills the posting fields
                    // from its first entry.
                    var lstBUVors = GetSachKontoVorschlaege2BUTEXT_FromArc(spInfo.BUTEXT, sHeftID, con, out bRes);
                    if (BoolResult.ToBool(bRes) && lstBUVors.Length > 0)
                    {
                        spInfo.GKONTO = lstBUVors[0].KONTO;
                        // BU is formatted with at least two digits, so 9 becomes "09".
                        spInfo.SL_BU = lstBUVors[0].BU.ToString("00");
                        spInfo.KOST1 = lstBUVors[0].KOST1;
                        spInfo.KOST2 = lstBUVors[0].KOST2;
                        spInfo.UKNR = lstBUVors[0].UKNR;
                    }
                    else
                    {
                        // Without a suggestion the posting fields are blanked and UKNR is set to
                        // -1; a GKONTO taken from KONTENVORSCHLAG stays.
                        spInfo.SL_BU = spInfo.KOST1 = spInfo.KOST2 = "";
                        spInfo.UKNR = -1;
                    }
                    createdSplits.Add(spInfo);
                }
                createdSplitInfos = createdSplits.ToArray();
            }
            catch (Exception exc)
            {
                // On failure the splits built so far are dropped, and createdSplitInfos stays
                // null.
                boolResult.Error = new CManageError(exc.ToString());
                boolResult.Result = false;
            }
            return boolResult;
        }

        private static void GetBU_Values(BuWkInfoBase buWkInfo, out double dNetto, out double dMWST, out double dBrutto)
        {
            dNetto = 0;
            dMWST = 0;
            dBrutto = 0;
            //NETTO
            dNetto = buWkInfo.KORREKTUR_NETTO_PREIS != null ? (double)buWkInfo.KORREKTUR_NETTO_PREIS : buWkInfo.NETTO_PREIS;
            // The gross figure is the stored position total, the corrected one if present. When
            // both total properties are null, the cast of BRUTTO_PREIS_GESAMT throws
            // InvalidOperationException.
            dMWST = buWkInfo.KORREKTUR_MWST != null ? (double)buWkInfo.KORREKTUR_MWST : buWkInfo.MWST;
            //BRUTTO
            dBrutto = buWkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT != null ? (double)buWkInfo.KORREKTUR_BRUTTO_PREIS_GESAMT : (double)buWkInfo.BRUTTO_PREIS_GESAMT;
        }

        public static UAManagement.Fibu.Sys_Konten_VorschlagInfo[] GetSachKontoVorschlaege2BUTEXT_FromArc(string sBUTEXT, string sWE_HEFT_ID, OdbcConnection con, out BoolResult res)
        {
            // Produces an empty array together with a successful BoolResult, so CreateSplitEntries
            // takes its no-suggestion branch.
            List<UAManagement.Fibu.Sys_Konten_VorschlagInfo> lstRes = new List<UAManagement.Fibu.Sys_Konten_VorschlagInfo>();
            res = new BoolResult();
            res.Error = null;
            res.Result = true;
            return lstRes.ToArray();
        }

        public static BuWkInfo Convert2BuWkInfo(BuWkInfoBase buWkInfBase, string HeftId)
        {
            // Builds a BuWkInfo from a base object plus the given document ID so it can go through
            // Save(BuWkInfo). Values are assigned field by field; any field not listed here keeps
            // the default of a new BuWkInfo.
            BuWkInfo buWks = new BuWkInfo();
            buWks.RECH_HEFT_ID = HeftId;
            buWks.ID_CSV2ORDER = buWkInfBase.ID_CSV2ORDER;
            buWks.EINLESE_DATUM = buWkInfBase.EINLESE_DATUM;
            buWks.EINLESER = buWkInfBase.EINLESER;
            buWks.QUELLE = buWkInfBase.QUELLE;
            buWks.INT_ARTIKEL_NR = buWkInfBase.INT_ARTIKEL_NR;
            buWks.INT_ARTIKEL_BEZ = buWkInfBase.INT_ARTIKEL_BEZ;
            buWks.MENGE = buWkInfBase.MENGE;
            buWks.MENGE_ART = buWkInfBase.MENGE_ART;
            buWks.NETTO_PREIS = buWkInfBase.NETTO_PREIS;
            buWks.BRUTTO_PREIS = buWkInfBase.BRUTTO_PREIS;
            buWks.MWST = buWkInfBase.MWST;
            buWks.EAN = buWkInfBase.EAN;
            buWks.PZN = buWkInfBase.PZN;
            buWks.EXT_ARTIKEL_BEZ = buWkInfBase.EXT_ARTIKEL_BEZ;
            buWks.EXT_ARTIKEL_NR = buWkInfBase.EXT_ARTIKEL_NR;
            buWks.IDENT1 = buWkInfBase.IDENT1;
            buWks.IDENT2 = buWkInfBase.IDENT2;
            buWks.IDENT3 = buWkInfBase.IDENT3;
            buWks.IDENT4 = buWkInfBase.IDENT4;
            buWks.IDENT5 = buWkInfBase.IDENT5;
            buWks.IDENT6 = buWkInfBase.IDENT6;
            buWks.IDENT7 = buWkInfBase.IDENT7;
            buWks.IDENT8 = buWkInfBase.IDENT8;
            buWks.IDENT9 = buWkInfBase.IDENT9;
            buWks.BESTELL_DATUM = buWkInfBase.BESTELL_DATUM;
            buWks.BESTELLER = buWkInfBase.BESTELLER;
            buWks.ORIGIN = buWkInfBase.ORIGIN;
            buWks.LIEF_HEFT_ID = buWkInfBase.LIEF_HEFT_ID;
            buWks.INT_LIEFERANT = buWkInfBase.INT_LIEFERANT;
            buWks.EXT_LIEFERANT = buWkInfBase.EXT_LIEFERANT;
            buWks.FIBU = buWkInfBase.FIBU;
            buWks.MANDNR = buWkInfBase.MANDNR;
            buWks.BETRIEBNR = buWkInfBase.BETRIEBNR;
            buWks.KANZLEI = buWkInfBase.KANZLEI;
            buWks.WE_DATUM = buWkInfBase.WE_DATUM;
            buWks.EXT_WE_ID = buWkInfBase.EXT_WE_ID;
            buWks.ID_BU_WK = buWkInfBase.ID_BU_WK;
            buWks.UID_SPLIT = buWkInfBase.UID_SPLIT;
            buWks.WE_SCHEIN_NR = buWkInfBase.WE_SCHEIN_NR;
            buWks.TIME_STAMP = buWkInfBase.TIME_STAMP;
            buWks.LINK_STATE = buWkInfBase.LINK_STATE;
            buWks.KORREKTUR_MENGE = buWkInfBase.KORREKTUR_MENGE;
            buWks.KORREKTUR_MENGE_ART = buWkInfBase.KORREKTUR_MENGE_ART;
            buWks.KORREKTUR_NETTO_PREIS = buWkInfBase.KORREKTUR_NETTO_PREIS;
            buWks.KORREKTUR_BRUTTO_PREIS = buWkInfBase.KORREKTUR_BRUTTO_PREIS;
            buWks.KORREKTUR_MWST = buWkInfBase.KORREKTUR_MWST;
            buWks.MENGE_KORREKTUR_GRUND = buWkInfBase.MENGE_KORREKTUR_GRUND;
            buWks.PREIS_KORREKTUR_GRUND = buWkInfBase.PREIS_KORREKTUR_GRUND;
            buWks.MENGE_KORREKTUR_TEXT = buWkInfBase.MENGE_KORREKTUR_TEXT;
            buWks.PREIS_KORREKTUR_TEXT = buWkInfBase.PREIS_KORREKTUR_TEXT;
            buWks.PREIS_KORREKTUR_TYPE = buWkInfBase.PREIS_KORREKTUR_TYPE;
            buWks.MENGE_KORREKTUR_TYPE = buWkInfBase.MENGE_KORREKTUR_TYPE;
            buWks.KORREKTUR_BRUTTO_PREIS_GESAMT = buWkInfBase.KORREKTUR_BRUTTO_PREIS_GESAMT;
            buWks.KORREKTUR_NETTO_PREIS_GESAMT = buWkInfBase.KORREKTUR_NETTO_PREIS_GESAMT;
            buWks.BRUTTO_PREIS_GESAMT = buWkInfBase.BRUTTO_PREIS_GESAMT;
            buWks.NETTO_PREIS_GESAMT = buWkInfBase.NETTO_PREIS_GESAMT;
            buWks.KONTENVORSCHLAG = buWkInfBase.KONTENVORSCHLAG;
            return buWks;
        }
    }
}
