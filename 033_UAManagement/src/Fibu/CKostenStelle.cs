/*
 * Reads and writes Kostenstelle rows in table SYS_KOSTENSTELLEN2 over an ODBC connection. Each row
 * is identified by the six columns MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE and ART. Create,
 * Delete and GetById first run a count query on that key and go on to insert, delete or read only
 * when the count is as they expect. Reads pass through GetByQuery, which maps reader columns by
 * name into KostenStelleInfo objects. Update reads the stored row through GetById and writes only
 * a changed description, and the XML import tries Update before Create. Failures come back as a
 * CManageError on the returned object, and the caller's connection is opened on demand but never
 * closed here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Holds one row of SYS_KOSTENSTELLEN2. BEZEICHNUNG maps to the column BESCHREIBUNG. When Error
    /// is set the operation failed, and the key fields may still be filled from the call's
    /// arguments.
    /// </summary>
    public class KostenStelleInfo:IMandantIdentification,IManageInfo
    {
        public int MANDNR { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public int BETRIEBNR { get; set; }
        public string KOSTENSTELLE { get; set; }
        public string BEZEICHNUNG { get; set; }
        public int ART { get; set; }
        public CManageError Error { get; set; }
    }

    /// <summary>
    /// Wraps a query result. Result stays null, not an empty array, when the query returned no
    /// rows, because GetByQuery assigns it only when at least one row was read.
    /// </summary>
    public class KostenStelleInfos : IManageInfo
    {
        public KostenStelleInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }

    /// <summary>
    /// Static helpers with no shared state. Every method works on a connection the caller supplies
    /// and still owns afterwards.
    /// </summary>
    public class CKostenStelle
    {
        public static KostenStelleInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle, string sBezeichnung,int nArt, OdbcConnection con)
        {
            KostenStelleInfo info = new KostenStelleInfo();
            string sErrMsg = "Das Objekt KostenStelleInfo konnte nicht erzeugt werden.";
            // The key text is built before any check, so the duplicate message below can name the
            // full six-part key.
            string sPrimaryKeywords = GetPSMsgString(nMandNr,nKanzlei,nFibu,nBetriebNr,sKostenstelle,nArt);
            if (con == null)
            {
                info.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sErrMsg));
                return info;
            }

            // Descriptions longer than 255 characters are rejected. A null or empty description
            // passes this check.
            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length  > 255)
            {
                info.Error = new CManageError(string.Format("{0} Der Parameter sBezeichnung ist ungültig.", sErrMsg));
                return info;
            }

            // The key is copied into info before the database work, so a returned info carries the
            // key even when Error is set.
            info.MANDNR = nMandNr;
            info.KANZLEI = nKanzlei;
            info.FIBU = nFibu;
            info.BETRIEBNR = nBetriebNr;
            info.KOSTENSTELLE = sKostenstelle;
            info.BEZEICHNUNG = sBezeichnung;
            info.ART = nArt;

            OdbcCommand cmd = null;
            // This count uses the same six-part key as the insert, so a row that differs only in
            // ART is not treated as a duplicate.
            string sql = "select count(MANDNR) from SYS_KOSTENSTELLEN2 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", info.MANDNR);
                cmd.Parameters.AddWithValue("", info.KANZLEI);
                cmd.Parameters.AddWithValue("", info.FIBU);
                cmd.Parameters.AddWithValue("", info.BETRIEBNR);
                cmd.Parameters.AddWithValue("", info.KOSTENSTELLE);
                cmd.Parameters.AddWithValue("", info.ART);
                object objRes = cmd.ExecuteScalar();
                int nRes = -1;
                // Only a count of exactly 1 counts as a duplicate and gets the "existiert schon"
                // message. A null or unparsable result gets the generic message. A count of 0, or
                // any other parsable count, leaves Error null and lets the insert run.
                if (objRes == null || !int.TryParse(objRes.ToString(), out nRes) || nRes == 1)
                {
                    info.Error = new CManageError();
                    if (nRes == 1)
                    {
                        info.Error.ErrorMsg = string.Format("Das Kostenstelle [{0}] existiert schon.", sPrimaryKeywords);
                    }
                    else
                    {
                        info.Error.ErrorMsg = sErrMsg;
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception while opening the connection or counting is turned into an error
                // that carries the exception message.
                info.Error = new CManageError(string.Format("{0}{1}{2}", sErrMsg,Environment.NewLine,exp.Message));
            }

            // The insert runs only when no validation, count or exception error was recorded
            // above.
            if (info.Error == null)
            {
                try
                {
                    // ODBC binds the '?' placeholders by position, so the values added below must
                    // follow the column list exactly; BEZEICHNUNG fills BESCHREIBUNG.
                    sql = "insert into SYS_KOSTENSTELLEN2 (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, BESCHREIBUNG, ART) values (?,?,?,?,?,?,?)";
                    cmd = new OdbcCommand(sql, con);
                    cmd.Parameters.AddWithValue("", info.MANDNR);
                    cmd.Parameters.AddWithValue("", info.KANZLEI);
                    cmd.Parameters.AddWithValue("", info.FIBU);
                    cmd.Parameters.AddWithValue("", info.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", info.KOSTENSTELLE);
                    cmd.Parameters.AddWithValue("", info.BEZEICHNUNG);
                    cmd.Parameters.AddWithValue("", info.ART);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // A failed insert returns null instead of an info with Error, so callers see
                    // three shapes: null, an info with Error, or a filled info.
                    return null;
                }
            }
            // On success this is the filled info with Error null. Otherwise it is the info whose
            // Error was set by validation or the count step.
            return info;
        }

        /// <summary>
        /// Returns null on success and a CManageError otherwise. The existence check first makes a
        /// missing key report "existiert nicht" instead of silently deleting nothing.
        /// </summary>
        public static CManageError Delete(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle,int nArt,OdbcConnection con)
        {
            CManageError retError = null;
            string sPrimaryKeywords = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, sKostenstelle,nArt);
            string sErrMsg = string.Format("Das Kostenstelle [{0}] konnte nicht gelöscht werden.", sPrimaryKeywords);
            if (con == null)
            {
                retError = new CManageError(string.Format("{0} Der Parameter con ist null.", sErrMsg));
                return retError;
            }
            try
            {
                // This count uses the same six-part key, including ART, as the delete below.
                string sql = "select count(MANDNR) from SYS_KOSTENSTELLEN2 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", sKostenstelle);
                cmd.Parameters.AddWithValue("", nArt);
                
                // The connection was already opened above when needed, so this second check only
                // matters if it closed in between.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                
                object objRes = cmd.ExecuteScalar();
                
                int nRes = -1;
                // A count of 0 gives the "existiert nicht" message, and a null or unparsable
                // result gives sErrMsg. Any positive count lets the delete run, which removes
                // every row matching the six-part key.
                if (objRes == null || !int.TryParse(objRes.ToString(), out nRes) || nRes == 0)
                {
                    retError = new CManageError();
                    if (nRes == 0)
                    {
                        retError.ErrorMsg = string.Format("Das Kostenstelle [{0}] existiert nicht.", sPrimaryKeywords);
                    }
                    else
                    {
                        retError.ErrorMsg = sErrMsg;
                    }
                }
                if (retError == null)
                {
                    // The count command is reused for the delete. Without clearing, the six count
                    // values would stay in front of the six new ones.
                    cmd.Parameters.Clear();
                    
                    cmd.CommandText = "delete from SYS_KOSTENSTELLEN2 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", sKostenstelle);
                    cmd.Parameters.AddWithValue("", nArt);
                    
                    cmd.ExecuteNonQuery();
                    
                }
            }
            catch (Exception next)
            {
                retError = new CManageError(string.Format("{0}{1}{2}",Environment.NewLine,next.Message,sErrMsg));
            }
            return retError;
        }

        /// <summary>
        /// There are three outcomes. It returns null when no row matches, an info with Error when
        /// the count cannot be read or a query fails, and otherwise the first matching row. Update
        /// relies on the null case to detect a missing row.
        /// </summary>
        public static KostenStelleInfo GetById(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenstelle,int nArt, OdbcConnection con)
        {
            KostenStelleInfo retInfo = new KostenStelleInfo();
            if (con == null)
            {
                retInfo.Error = new CManageError("Der Parameter con ist null.");
                return retInfo;
            }
            
            try
            {
                string sql = "select count(MANDNR) from SYS_KOSTENSTELLEN2 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", sKostenstelle);
                cmd.Parameters.AddWithValue("", nArt);
                
                object objRes = cmd.ExecuteScalar();
                
                int nRes = -1;
                // With the example count 0, nRes is 0, so the branch returns null. With a null or
                // non-numeric result, nRes stays -1 or 0 after a failed parse. Note that a failed
                // TryParse sets nRes to 0, so an unparsable value also ends in the null return.
                if (objRes == null || !int.TryParse(objRes.ToString(), out nRes) || nRes == 0)
                {
                    retInfo.Error = new CManageError();
                    if(nRes == 0)
                    {
                        // The Error created just above is dropped; a missing row is reported only
                        // as null.
                        return null;
                    }
                    else
                    {
                        retInfo.Error.ErrorMsg = "Das Kostenstelle kann nicht erstellt werden.";
                    }
                }
                if (retInfo.Error == null)
                {

                    sql = @"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    KOSTENSTELLE,BESCHREIBUNG, ART
from SYS_KOSTENSTELLEN2 where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and KOSTENSTELLE = ? and ART = ? ";
                    // The six key values go to GetByQuery as params, in the same order as the
                    // placeholders in the select.
                    KostenStelleInfos krStI = GetByQuery(con, sql, nMandNr, nKanzlei, nFibu, nBetriebNr, sKostenstelle, nArt);
                    if (krStI.Error == null)
                    {
                        // The count above was positive, so at least one row is expected. If
                        // several rows match the key, only the first one read is returned.
                        return krStI.Result[0];
                    }
                    else
                    {
                        retInfo.Error = new CManageError(string.Format("KostenStelleInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, krStI.Error.ErrorMsg));
                        return retInfo;
                    }
                }
                
            }
            catch (Exception exp)
            {
                retInfo.Error = new CManageError(string.Format("KostenstelleInfo kann nicht erstellt werden. {0}{1}",Environment.NewLine, exp.Message));
                return retInfo;
            }
            // Reached only when the count branch recorded an error, in which case the info with
            // that message is returned.
            return retInfo;
        }

        /// <summary>
        /// Runs any select against the connection and maps its rows. The values in paras are bound
        /// in order to the '?' placeholders, and a query with no placeholders can pass none.
        /// Columns the select does not return keep their default values in each object.
        /// </summary>
        private static KostenStelleInfos GetByQuery(OdbcConnection con, string sSqlcmd, params object[] paras)
        {
            KostenStelleInfos retInfo = new KostenStelleInfos();
            if (con == null)
            {
                retInfo.Error = new CManageError("Der Parameter con ist null.");
            }
            OdbcDataReader odbDataReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);
                if (paras != null)
                {
                    foreach (object para in paras)
                    {
                        cmd.Parameters.AddWithValue("", para);
                    }
                }
                odbDataReader = cmd.ExecuteReader();

                List<KostenStelleInfo> krStIList = new List<KostenStelleInfo>();
                KostenStelleInfo krStI = null;

                Dictionary<string, int> fieldMap = new Dictionary<string, int>();
                // The map lets each row test which columns the select returned. Two columns with
                // the same name would make Dictionary.Add throw, which the catch turns into Error.
                for (int i = 0; i < odbDataReader.VisibleFieldCount; i++)
                {
                    fieldMap.Add(odbDataReader.GetName(i), i);
                }

                // nOut is shared scratch for the TryParse calls below. A NULL or unparsable value
                // in an integer column becomes 0.
                int nOut = 0;
                while (odbDataReader.Read())
                {
                    krStI = new KostenStelleInfo();
                    if (fieldMap.ContainsKey("MANDNR")) krStI.MANDNR = !odbDataReader.IsDBNull(odbDataReader.GetOrdinal("MANDNR")) && int.TryParse(odbDataReader["MANDNR"].ToString(), out nOut) ? nOut : 0;
                    if (fieldMap.ContainsKey("KANZLEI")) krStI.KANZLEI = !odbDataReader.IsDBNull(odbDataReader.GetOrdinal("KANZLEI")) && int.TryParse(odbDataReader["KANZLEI"].ToString(), out nOut) ? nOut : 0;
                    if (fieldMap.ContainsKey("FIBU")) krStI.FIBU = !odbDataReader.IsDBNull(odbDataReader.GetOrdinal("FIBU")) && int.TryParse(odbDataReader["FIBU"].ToString(), out nOut) ? nOut : 0;
                    if (fieldMap.ContainsKey("BETRIEBNR")) krStI.BETRIEBNR = !odbDataReader.IsDBNull(odbDataReader.GetOrdinal("BETRIEBNR")) && int.TryParse(odbDataReader["BETRIEBNR"].ToString(), out nOut) ? nOut : 0;
                    // The string columns are not checked for NULL. DBNull.ToString() yields an
                    // empty string, so a NULL here becomes "".
                    if (fieldMap.ContainsKey("KOSTENSTELLE")) krStI.KOSTENSTELLE = odbDataReader["KOSTENSTELLE"].ToString();
                    if (fieldMap.ContainsKey("BESCHREIBUNG")) krStI.BEZEICHNUNG = odbDataReader["BESCHREIBUNG"].ToString();
                    if (fieldMap.ContainsKey("ART")) krStI.ART = !odbDataReader.IsDBNull(odbDataReader.GetOrdinal("ART")) && int.TryParse(odbDataReader["ART"].ToString(), out nOut) ? nOut : 0;

                    krStIList.Add(krStI);
                }
                // The reader is closed once all rows are read. The finally block below covers the
                // case where an exception left it open.
                odbDataReader.Close();
                // With zero rows Result stays null, which GetById and ExportXML must handle.
                if (krStIList.Count > 0)
                {
                    retInfo.Result = krStIList.ToArray();
                }
            }
            catch (Exception exp)
            {
                retInfo.Error = new CManageError(string.Format("Das Objekt KostenStelleInfos konnte nicht erstellt werden.{0}{1}",Environment.NewLine, exp.Message));
                return retInfo;
            }
            finally
            {
                if (odbDataReader != null && !odbDataReader.IsClosed)
                {
                    odbDataReader.Close();
                }
            }

            return retInfo;
        }

        /// <summary>
        /// Returns every row for the four keys, across all KOSTENSTELLE and ART values. The integer
        /// keys are formatted straight into the SQL text, so GetByQuery is called without
        /// parameters. Result is null when nothing matches.
        /// </summary>
        public static KostenStelleInfos GetByMandant(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, OdbcConnection con)
        {
            KostenStelleInfos retInfo = new KostenStelleInfos();

            if (con == null)
            {
                retInfo.Error = new CManageError("Der Parameter con ist null.");
                return retInfo;
            }
            string sql = String.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    KOSTENSTELLE,BESCHREIBUNG,ART
from SYS_KOSTENSTELLEN2 where MANDNR ={0} and KANZLEI ={1} and FIBU ={2} and BETRIEBNR ={3} ", nMandNr, nKanzlei, nFibu, nBetriebNr);
            KostenStelleInfos psInfos = GetByQuery(con, sql);
            if (psInfos.Error == null)
            {
                return psInfos;
            }
            else
            {
                // The inner error message is wrapped under a message of its own; the partial
                // result is not passed on.
                retInfo.Error = new CManageError(string.Format("Das Objekt KostenstelleInfos kann nicht erstellt werden. {0}{1}", Environment.NewLine, psInfos.Error.ErrorMsg));
                return retInfo;
            }
        }

        /// <summary>
        /// Only the description can change, because the six key fields identify the row being
        /// updated. The result is false with Error when the connection is null or the row is
        /// missing or unreadable. It is true with no write when the description is unchanged.
        /// Otherwise it is InsertOrUpdateTable's result, with Error left null.
        /// </summary>
        public static BoolResult Update(KostenStelleInfo newKStI, OdbcConnection con)
        {
            BoolResult retVal = null;
            if (con == null)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            KostenStelleInfo oldKStIInfo = CKostenStelle.GetById(newKStI.MANDNR,newKStI.KANZLEI,newKStI.FIBU,newKStI.BETRIEBNR,newKStI.KOSTENSTELLE,newKStI.ART, con);

            List<CDbFunctions.SQL_PARA> paraList = new List<CDbFunctions.SQL_PARA>();

            // Null from GetById means no matching row. ImpotrtXml depends on the false result here
            // to fall back to Create.
            if (oldKStIInfo == null || oldKStIInfo.Error != null)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                retVal.Error = new CManageError("Das Kostenstelle konnte nicht aktualisiert werden.");
                return retVal;
            }
            // Ordinal string comparison: a change in case alone still counts as a change and is
            // written.
            if (oldKStIInfo.BEZEICHNUNG != newKStI.BEZEICHNUNG)
            {
                paraList.Add(new CDbFunctions.SQL_PARA("BESCHREIBUNG", newKStI.BEZEICHNUNG, false));
            }
            
            CDbFunctions.SQL_PARA[] paras = paraList.ToArray();

            if (paras.Length == 0)
            {
                retVal = new BoolResult();
                retVal.Result = true;
                return retVal;
            }
            // These six columns and values identify the target row, while paras holds the single
            // column to set.
            CDbFunctions.SQL_PARA[] keywords = new CDbFunctions.SQL_PARA[] { new CDbFunctions.SQL_PARA("MANDNR", newKStI.MANDNR, false),
                                                                                                 new CDbFunctions.SQL_PARA("KANZLEI", newKStI.KANZLEI, false),
                                                                                                 new CDbFunctions.SQL_PARA("FIBU", newKStI.FIBU, false),
                                                                                                 new CDbFunctions.SQL_PARA("BETRIEBNR", newKStI.BETRIEBNR, false),
                                                                                                 new CDbFunctions.SQL_PARA("KOSTENSTELLE", newKStI.KOSTENSTELLE, false),
                                                                                                 new CDbFunctions.SQL_PARA("ART", newKStI.ART, false)};
            retVal = new BoolResult();
            retVal.Result = CDbFunctions.InsertOrUpdateTable("SYS_KOSTENSTELLEN2", keywords, paras,con);
             
            return retVal;
        }

        /// <summary>
        /// Builds the readable key used in messages. For example, (1, 2, 3, 4, "K10", 0) gives
        /// "Mandantnummer: 1, Kanzlei: 2, Fibu: 3, Betriebnummer: 4, Kostenstelle: K10, Art: 0".
        /// </summary>
        private static string GetPSMsgString(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sKostenStelle,int nArt)
        {
            string retVal = String.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}, Betriebnummer: {3}, Kostenstelle: {4}, Art: {5}",nMandNr,nKanzlei,nFibu,nBetriebNr,sKostenStelle,nArt);
            return retVal;
        }

        private static string GetPSMsgString(KostenStelleInfo kStI)
        {
            return GetPSMsgString(kStI.MANDNR, kStI.KANZLEI, kStI.FIBU, kStI.BETRIEBNR, kStI.KOSTENSTELLE,kStI.ART);
        }

        /// <summary>
        /// True when all seven data fields are equal, comparing strings ordinally; Error is
        /// ignored. Both arguments must be non-null, because their fields are read directly.
        /// </summary>
        public static bool Compare(KostenStelleInfo arg1, KostenStelleInfo arg2)
        {
            bool retVal = arg1.BEZEICHNUNG == arg2.BEZEICHNUNG &&
                            arg1.ART == arg2.ART &&
                            arg1.MANDNR == arg2.MANDNR &&
                                arg1.KANZLEI == arg2.KANZLEI &&
                                    arg1.FIBU == arg2.FIBU &&
                                        arg1.BETRIEBNR == arg2.BETRIEBNR &&
                                            arg1.KOSTENSTELLE == arg2.KOSTENSTELLE;
            return retVal;
        }

        /// <summary>
        /// Result is true when at least one SYS_KONTEN_VORSCHLAG row names this KOSTENSTELLE in
        /// KOST1 or KOST2. That row must also either join to a LIEFERANTEN row with the same four
        /// keys or have a UID equal to one of the five UIDs built below. Any failure gives false
        /// with Error. The connection is not opened here, so it must already be open.
        /// </summary>
        public static BoolResult CheckStandardKontierung(KostenStelleInfo CheckedInfo, OdbcConnection con)
        {
            BoolResult retVal = null;

            if (CheckedInfo == null)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                retVal.Error = new CManageError("Der Parameter CheckedInfo ist null.");
                return retVal;
            }
            if (con == null)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            string sOrType = "";
            // Adds five OR terms to the where clause, one for each index 1 to 5 passed to
            // GetFibuUID with 0 as the fifth argument. The UIDs are written into the SQL text, not
            // bound as parameters.
            for (int i = 1; i <= 5; i++)
            {
                sOrType += string.Format("or UID = '{0}'", Sys_Konten_Vorschlag.GetFibuUID(CheckedInfo.MANDNR, CheckedInfo.FIBU, CheckedInfo.KANZLEI, CheckedInfo.BETRIEBNR, 0, i));
            }
            
            
            string sql = string.Format(@"select COUNT(*) from SYS_KONTEN_VORSCHLAG skv
left join LIEFERANTEN li on(skv.UID = li.VORSCHLAG_UID)
where ((li.MANDNR = ? and li.KANZLEI =? and li.FIBU = ? and li.BETRIEBNR = ?) {0} ) and (KOST1 = ? or KOST2 = ?)", sOrType);
            OdbcCommand cmd = new OdbcCommand(sql, con);
            retVal = new BoolResult();
            try
            {
                // The order follows the placeholders: the four LIEFERANTEN keys first, then
                // KOSTENSTELLE twice, for KOST1 and KOST2.
                cmd.Parameters.AddWithValue("", CheckedInfo.MANDNR);
                cmd.Parameters.AddWithValue("", CheckedInfo.KANZLEI);
                cmd.Parameters.AddWithValue("", CheckedInfo.FIBU);
                cmd.Parameters.AddWithValue("", CheckedInfo.BETRIEBNR);
                cmd.Parameters.AddWithValue("", CheckedInfo.KOSTENSTELLE);
                cmd.Parameters.AddWithValue("", CheckedInfo.KOSTENSTELLE);
                object objRes = cmd.ExecuteScalar();
                int nRes = -1;
                // A null scalar throws here when ToString is called, and a non-numeric one reaches
                // the throw below. Both end in the catch, which returns false with Error.
                if (int.TryParse(objRes.ToString(), out nRes))
                {
                    retVal = new BoolResult();
                    retVal.Result = nRes > 0;
                }
                else
                {
                    throw new Exception("Fehler beim Verwenden des 'Count'-Befehls in SQL-Abfrage.");
                }
            }
            catch (Exception exp)
            {
                retVal = new BoolResult();
                retVal.Result = false;
                string sTmp = string.Format("Beim Testen auf Existenz einer Verknüpfung mit der Tabelle \r\n'SYS_KONTO_VORSCHLAG' ist ein Fehler aufgetreten. {0}{1} ",Environment.NewLine,exp.Message);
                retVal.Error = new CManageError(sTmp);
            }

            return retVal;
        }

        /// <summary>
        /// Reads the Kostenstellen table from the XML file. Each row gets the four given keys and
        /// nArt, with KOSTENSTELLE and BEZEICHNUNG taken from the file. Rows are processed in file
        /// order, and the first failing Create stops the import. Rows written before that point
        /// stay in the table, since no transaction is used. Returns null on success.
        /// </summary>
        public static CManageError ImpotrtXml(string sImpFilePath, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
        {

            if (con == null || string.IsNullOrEmpty(sImpFilePath))
            {
                return new CManageError("Ungültige Paremeter in CKostenStelle.ImpotrtXml");
            }
            CManageError retError = null;

            DsXMLKostenstellen tmpXml = new DsXMLKostenstellen();
            DsXMLKostenstellen.KostenstellenDataTable DsXMLTables = tmpXml.Kostenstellen;
            try
            {
                DsXMLTables.ReadXml(sImpFilePath);
                
                KostenStelleInfo ppki = null;
                if (DsXMLTables.Rows.Count > 0)
                {
                    foreach (DsXMLKostenstellen.KostenstellenRow strXmlPara in DsXMLTables.Rows)
                    {
                        ppki = new KostenStelleInfo
                        {
                            MANDNR = nMandNr,
                            KANZLEI = nKanzlei,
                            FIBU = nFibu,
                            BETRIEBNR = nBetriebNr,
                            KOSTENSTELLE = strXmlPara.KOSTENSTELLE,
                            BEZEICHNUNG = strXmlPara.BEZEICHNUNG,
                            ART = nArt
                        };
                        
                        // Update is false not only for a missing row but also for a read error or
                        // a false result from InsertOrUpdateTable. In every such case a Create is
                        // attempted.
                        BoolResult br = Update(ppki, con);
                        if (!br.Result)
                        {
                            KostenStelleInfo kStI = Create(ppki.MANDNR, ppki.KANZLEI, ppki.FIBU, ppki.BETRIEBNR, ppki.KOSTENSTELLE, ppki.BEZEICHNUNG, ppki.ART, con);
                            if (kStI.Error != null)
                            {
                                // Throwing leaves the loop at the first failed row; the catch
                                // below wraps the message into the returned error.
                                throw new Exception(kStI.Error.ErrorMsg);
                            }
                        }
                        
                    }
                }
            }
            catch (Exception exp)
            {
                retError = new CManageError(string.Format("Der XMLImport ist nicht erfolgreich.{0}{1}",Environment.NewLine,exp.Message));
            }
            return retError;
        }


        /// <summary>
        /// Writes the rows for the four keys and the given ART to a file with an inline schema.
        /// Returns null on success. It also returns null, without writing any file, when the keys
        /// match no rows at all.
        /// </summary>
        public static CManageError ExportXML(string sExpFilePath, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
        {
            if (con == null || string.IsNullOrEmpty(sExpFilePath))
            {
                return new CManageError("Ungültige Paremeter in CKostenStelle.ImpotrtXml");
            }

            CManageError retError = null;

            DsXMLKostenstellen tmpXml = new DsXMLKostenstellen();
            DsXMLKostenstellen.KostenstellenDataTable DsXMLTables = tmpXml.Kostenstellen;

            try
            {
                KostenStelleInfos getInfos = CKostenStelle.GetByMandant(nMandNr, nKanzlei, nFibu, nBetriebNr, con);
                if (getInfos.Error == null)
                {
                    if (getInfos.Result == null)
                    {
                        return null;
                    }
                    foreach (KostenStelleInfo item in getInfos.Result)
                    {
                        DsXMLKostenstellen.KostenstellenRow strXmlPara;
                        // GetByMandant returns every ART, so rows are filtered to nArt here. If
                        // none match, a file with an empty table is still written.
                        if (item.ART == nArt)
                        {
                            strXmlPara = DsXMLTables.NewKostenstellenRow();
                            strXmlPara.KOSTENSTELLE = item.KOSTENSTELLE;
                            strXmlPara.BEZEICHNUNG = item.BEZEICHNUNG;
                            DsXMLTables.Rows.Add(strXmlPara);
                        }
                        
                    }
                    DsXMLTables.WriteXml(sExpFilePath, XmlWriteMode.WriteSchema);
                    
                }
                else
                {
                    // The query error is rethrown so the catch wraps it in the export error
                    // message.
                    throw new Exception(getInfos.Error.ErrorMsg);
                }
            }
            catch (Exception exp)
            {
                retError = new CManageError(string.Format("Der XMLEmport ist nicht erfolgreich.{0}{1}",Environment.NewLine,exp.Message));
            }
            return retError;
        }
    }
}
