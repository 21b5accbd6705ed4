/*
 * Stores, lists and deletes split rows in table SYS_BU_SPLIT over ODBC, and reads the matching
 * archive table SYS_BU_SPLIT_ARC. The long Add overload builds a SysBuSplitInfo from loose values
 * and checks it with IsValid. It then hands off to the short Add, which numbers the split within
 * its HEFT_ID and inserts it. GetByHeftId and GetFromArc map rows back into SysBuSplitInfo
 * objects. The delete methods remove rows by HEFT_ID, or by HEFT_ID plus KUERZEL or plus split
 * GUID. Every method opens the caller's OdbcConnection if needed and leaves it open, so the caller
 * owns closing it. Failures mostly come back as a CManageError inside the result rather than as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Helpers;



namespace UAManagement.Fibu
{
    /// <summary>
    /// Has only static methods and no fields. All state lives in the database and the connection
    /// passed to each call.
    /// </summary>
    public class SysBuSplit
    {
        /// <summary>
        /// Builds a new split from separate values, validates it and inserts it through the short
        /// Add overload. A validation failure is thrown as an Exception carrying IsValid's message.
        /// Database failures come back inside the returned object's Error, as the short overload
        /// reports them.
        /// </summary>
        public static SysBuSplitInfo Add(
           string sHEFT_ID
          ,double BRUTTO
          ,double MWST
          ,string SL_BU
          ,double NETTO
          ,long GKONTO
          ,int UKNR
          ,string GKONTO_BEZ_
          ,string KOST1
          ,string KOST_1_BEZ_
          ,string KOST2
          ,string KOST_2_BEZ_
          ,string KOSTMENGE
          ,string BUTEXT
          ,string BELEGFELD2
          ,int BUCHFLAG
          ,string KST
          ,string KTR
          ,DateTime? SYS_DATUM_01
          ,DateTime? SYS_DATUM_02
          ,DateTime? SYS_DATUM_03
          ,DateTime? SYS_DATUM_04
          ,DateTime? SYS_DATUM_05
          ,string SYS_STRING_01
          ,string SYS_STRING_02
          ,string SYS_STRING_03
          ,string SYS_STRING_04
          ,string SYS_STRING_05
          ,string SYS_STRING_06
          ,string SYS_STRING_07
          ,string SYS_STRING_08
          ,string SYS_STRING_09
          ,string SYS_STRING_10, OdbcConnection con)
        {
            SysBuSplitInfo newSplit = null;
            newSplit = new SysBuSplitInfo();
            newSplit.HEFT_ID = sHEFT_ID;
            // Text fields go through CHelpFunctions.TruncateString with limit 255, the same limit
            // IsValid later enforces on most of these fields. HEFT_ID and SL_BU are assigned
            // without this step.
            newSplit.BELEGFELD2 = CHelpFunctions.TruncateString(BELEGFELD2, 255);
            newSplit.BRUTTO = BRUTTO;
            newSplit.BUCHFLAG = BUCHFLAG;
            newSplit.BUTEXT = CHelpFunctions.TruncateString(BUTEXT, 255);
            newSplit.GKONTO = GKONTO;
            newSplit.GKONTO_BEZ_ = CHelpFunctions.TruncateString(GKONTO_BEZ_, 255);
            newSplit.KOST1 = CHelpFunctions.TruncateString(KOST1, 255);
            newSplit.KOST_1_BEZ_ = CHelpFunctions.TruncateString(KOST_1_BEZ_, 255);
            newSplit.KOST2 = CHelpFunctions.TruncateString(KOST2, 255);
            newSplit.KOST_2_BEZ_ = CHelpFunctions.TruncateString(KOST_2_BEZ_, 255);
            newSplit.KOSTMENGE = CHelpFunctions.TruncateString(KOSTMENGE, 255);
            newSplit.KST = CHelpFunctions.TruncateString(KST, 255);
            newSplit.KTR = CHelpFunctions.TruncateString(KTR, 255);
            newSplit.MWST = MWST;
            newSplit.NETTO = NETTO;
            newSplit.SL_BU = SL_BU;
            newSplit.UKNR = UKNR;
            // A date is copied only when the nullable argument has a value. Otherwise the property
            // keeps whatever SysBuSplitInfo sets by default, and the insert later writes DBNull
            // for it if it has no value.
            if (SYS_DATUM_01.HasValue)
            {
                newSplit.SYS_DATUM_01 = SYS_DATUM_01.Value;
            }
            if (SYS_DATUM_02.HasValue)
            {
                newSplit.SYS_DATUM_02 = SYS_DATUM_02.Value;
            }
            if (SYS_DATUM_03.HasValue)
            {
                newSplit.SYS_DATUM_03 = SYS_DATUM_03.Value;
            }
            if (SYS_DATUM_04.HasValue)
            {
                newSplit.SYS_DATUM_04 = SYS_DATUM_04.Value;
            }
            if (SYS_DATUM_05.HasValue)
            {
                newSplit.SYS_DATUM_05 = SYS_DATUM_05.Value;
            }
            // Null or empty extra strings are stored as "", so IsValid can read their Length
            // without failing. Longer ones are truncated to 255.
            newSplit.SYS_STRING_01 = string.IsNullOrEmpty(SYS_STRING_01) ? "" : CHelpFunctions.TruncateString(SYS_STRING_01, 255);
            newSplit.SYS_STRING_02 = string.IsNullOrEmpty(SYS_STRING_02) ? "" : CHelpFunctions.TruncateString(SYS_STRING_02, 255);
            newSplit.SYS_STRING_03 = string.IsNullOrEmpty(SYS_STRING_03) ? "" : CHelpFunctions.TruncateString(SYS_STRING_03, 255);
            newSplit.SYS_STRING_04 = string.IsNullOrEmpty(SYS_STRING_04) ? "" : CHelpFunctions.TruncateString(SYS_STRING_04, 255);
            newSplit.SYS_STRING_05 = string.IsNullOrEmpty(SYS_STRING_05) ? "" : CHelpFunctions.TruncateString(SYS_STRING_05, 255);
            newSplit.SYS_STRING_06 = string.IsNullOrEmpty(SYS_STRING_06) ? "" : CHelpFunctions.TruncateString(SYS_STRING_06, 255);
            newSplit.SYS_STRING_07 = string.IsNullOrEmpty(SYS_STRING_07) ? "" : CHelpFunctions.TruncateString(SYS_STRING_07, 255);
            newSplit.SYS_STRING_08 = string.IsNullOrEmpty(SYS_STRING_08) ? "" : CHelpFunctions.TruncateString(SYS_STRING_08, 255);
            newSplit.SYS_STRING_09 = string.IsNullOrEmpty(SYS_STRING_09) ? "" : CHelpFunctions.TruncateString(SYS_STRING_09, 255);
            newSplit.SYS_STRING_10 = string.IsNullOrEmpty(SYS_STRING_10) ? "" : CHelpFunctions.TruncateString(SYS_STRING_10, 255);
            newSplit.BU_SPLIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

            // IsValid stops at the first failing check and puts that check's message into
            // sNoValidMsg.
            string sNoValidMsg = "";
            if (!SysBuSplit.IsValid(newSplit, ref sNoValidMsg))
            {
                Exception ex = new Exception(sNoValidMsg);
                throw ex;
            }
            // The short overload receives the same HEFT_ID and sets it on the object again. It
            // also computes SPLITNR and assigns its own BU_SPLIT_GUID.
            return Add(sHEFT_ID, newSplit, con);
           
        }

        /// <summary>
        /// Inserts a prepared split under sHEFT_ID. It gives the split the next SPLITNR for that
        /// HEFT_ID and a new GUID. It runs no validation, so callers that use it directly must
        /// check field lengths themselves. On success it returns the caller's object, updated. On
        /// failure it returns a fresh object whose only content is Error.
        /// </summary>
        public static SysBuSplitInfo  Add(string sHEFT_ID, SysBuSplitInfo newSplit, OdbcConnection con)
        {
            // The row always belongs to sHEFT_ID, whatever HEFT_ID the object carried before.
            newSplit.HEFT_ID = sHEFT_ID;
            int lSplitNr = 0;            
            // Finds the highest split number already stored for this HEFT_ID so the new row can
            // follow it. The read and the later insert are separate statements.
            string sSql = "select MAX(SPLITNR) as MAX_SPLITNR from SYS_BU_SPLIT where HEFT_ID =?";
            try
            {
                using (OdbcCommand dbCmd = new OdbcCommand(sSql, con))
                {
                    // OdbcCommand binds ? placeholders by position, so the empty parameter name
                    // does not matter here.
                    dbCmd.Parameters.AddWithValue("", sHEFT_ID);

                    if (con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (OdbcDataReader reader = dbCmd.ExecuteReader())
                    {                       
                        int iValue = -1;
                        // Example: stored splits 0, 1 and 2 give MAX 2, so the new split gets 3.
                        // With no rows MAX returns NULL, IsDBNull is true, and the split gets 0. A
                        // value that int.TryParse rejects also falls back to 0.
                        if (reader.Read() && !reader.IsDBNull(0)  && int.TryParse(reader[0].ToString(), out iValue) )
                        {
                            lSplitNr = iValue + 1;
                        }
                        else 
                        {
                            lSplitNr = 0;
                        }
                    }
                }
            }
            catch(Exception excep) 
            {
                // The caller's object is replaced and the insert is skipped. Callers have to check
                // Error on the returned object, because no exception reaches them.
                newSplit = new SysBuSplitInfo();             
                newSplit.Error = new CManageError(excep.Message);
                return newSplit;
            }

            // Any GUID set earlier is overwritten. The "N" format gives 32 hex digits without
            // hyphens, here in upper case. DeleteByHeftIdAndSplitId matches this exact text
            // against column BU_SLPIT_GUID.
            newSplit.BU_SPLIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
            newSplit.SPLITNR = lSplitNr;
            // Each property is stored in the column of the same name, except the GUID, which goes
            // into BU_SLPIT_GUID. BU_SPLIT_ID is not in the column list and is not read back, so
            // this method leaves it unset on the returned object.
            sSql = @"insert into SYS_BU_SPLIT( 
HEFT_ID ,SL_BU ,GKONTO ,BUTEXT ,KOST1
,KOST2 ,KOSTMENGE ,BELEGFELD2 ,BRUTTO ,NETTO
,MWST ,BUCHFLAG ,SPLITNR ,KST ,KTR,GKONTO_BEZ_,KOST_1_BEZ_,KOST_2_BEZ_,UKNR
,SYS_STRING_01,SYS_STRING_02,SYS_STRING_03,SYS_STRING_04,SYS_STRING_05,SYS_STRING_06,SYS_STRING_07,SYS_STRING_08,SYS_STRING_09,SYS_STRING_10
,SYS_DATUM_01,SYS_DATUM_02,SYS_DATUM_03,SYS_DATUM_04,SYS_DATUM_05, BU_SLPIT_GUID)
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";    



            try
            {
                using (OdbcCommand dbCmd = new OdbcCommand(sSql, con))
                {
                    if (con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // Parameters are bound by position, so these calls must follow the column list
                    // of the insert exactly. Adding, removing or reordering a column means
                    // changing the column list, the placeholders and these calls together.
                    dbCmd.Parameters.AddWithValue("", newSplit.HEFT_ID);
                    dbCmd.Parameters.AddWithValue("", newSplit.SL_BU);
                    dbCmd.Parameters.AddWithValue("", newSplit.GKONTO);
                    dbCmd.Parameters.AddWithValue("", newSplit.BUTEXT);
                    dbCmd.Parameters.AddWithValue("", newSplit.KOST1);
                    dbCmd.Parameters.AddWithValue("", newSplit.KOST2);
                    dbCmd.Parameters.AddWithValue("", newSplit.KOSTMENGE);
                    dbCmd.Parameters.AddWithValue("", newSplit.BELEGFELD2);
                    dbCmd.Parameters.AddWithValue("", newSplit.BRUTTO);
                    dbCmd.Parameters.AddWithValue("", newSplit.NETTO);
                    dbCmd.Parameters.AddWithValue("", newSplit.MWST);
                    dbCmd.Parameters.AddWithValue("", newSplit.BUCHFLAG);
                    dbCmd.Parameters.AddWithValue("", newSplit.SPLITNR);
                    dbCmd.Parameters.AddWithValue("", newSplit.KST);
                    dbCmd.Parameters.AddWithValue("", newSplit.KTR);
                    dbCmd.Parameters.AddWithValue("", newSplit.GKONTO_BEZ_);
                    dbCmd.Parameters.AddWithValue("", newSplit.KOST_1_BEZ_);
                    dbCmd.Parameters.AddWithValue("", newSplit.KOST_2_BEZ_);
                    dbCmd.Parameters.AddWithValue("", newSplit.UKNR);

                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_01);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_02);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_03);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_04);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_05);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_06);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_07);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_08);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_09);
                    dbCmd.Parameters.AddWithValue("", newSplit.SYS_STRING_10);
                    
                    // Unset dates are bound as DBNull.Value so the column receives SQL NULL. A
                    // parameter whose value is plain null is not treated as NULL by ADO.NET.
                    if (newSplit.SYS_DATUM_01.HasValue)
                    {
                        dbCmd.Parameters.AddWithValue("", newSplit.SYS_DATUM_01.Value);
                    }
                    else
                    {
                        dbCmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    if (newSplit.SYS_DATUM_02.HasValue)
                    {
                        dbCmd.Parameters.AddWithValue("", newSplit.SYS_DATUM_02.Value);
                    }
                    else
                    {
                        dbCmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    if (newSplit.SYS_DATUM_03.HasValue)
                    {
                        dbCmd.Parameters.AddWithValue("", newSplit.SYS_DATUM_03.Value);
                    }
                    else
                    {
                        dbCmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    if (newSplit.SYS_DATUM_04.HasValue)
                    {
                        dbCmd.Parameters.AddWithValue("", newSplit.SYS_DATUM_04.Value);
                    }
                    else
                    {
                        dbCmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    if (newSplit.SYS_DATUM_05.HasValue)
                    {
                        dbCmd.Parameters.AddWithValue("", newSplit.SYS_DATUM_05.Value);
                    }
                    else
                    {
                        dbCmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    // The GUID is bound last because BU_SLPIT_GUID is the last column in the list.
                    dbCmd.Parameters.AddWithValue("", newSplit.BU_SPLIT_GUID);
                    dbCmd.ExecuteNonQuery();                    
                }
            }
            catch(Exception excep) 
            {
                // As with the MAX query, a failed insert gives back a fresh object holding only
                // the error message, not the partly filled split.
                newSplit = new SysBuSplitInfo();
                newSplit.Error = new CManageError(excep.Message);

                return newSplit;
            }
            return newSplit;
        }

        /// <summary>
        /// Deletes all entries in SYS_BU_SPLIT with given KUERZEL and given HEFT_ID.
        /// </summary>
        /// <param name="sUserKuerzel">Specifies the KUERZEL of User that created the entries.</param>
        /// <param name="sHeftID">Specifies the HEFT_ID</param>
        /// <returns>A BoolResult that is true on success.</returns>
        public static BoolResult DeleteByKuerzel(string sUserKuerzel, string sHeftID, OdbcConnection odbcCon) 
        {
            // Starts as success and turns false only if the delete throws. Deleting zero rows
            // still counts as success here.
            BoolResult bRet = new BoolResult(true);
            // The connection is opened before the try block, so a failure to open reaches the
            // caller as an exception instead of a false result.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            // Removes every row of this HEFT_ID whose KUERZEL column matches. The command is built
            // outside any using block.
            OdbcCommand dbCmd = new OdbcCommand("DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID=? AND KUERZEL=?", odbcCon);
            // The provider ignores these names for ? placeholders. What counts is that HEFT_ID is
            // added before KUERZEL, matching their order in the statement.
            dbCmd.Parameters.AddWithValue("HEFT_ID", sHeftID);
            dbCmd.Parameters.AddWithValue("KUERZEL",sUserKuerzel);
            try
            {
                dbCmd.ExecuteNonQuery();
            }
            catch(Exception excep) 
            {
                bRet.Result = false;             
                // Unlike most methods here, the error keeps excep.ToString(), so the message
                // includes the stack trace.
                bRet.Error = new CManageError( excep.ToString());
            }
            return bRet;    
        }




        /// <summary>
        /// Returns every split stored for one HEFT_ID, ordered by BUCHFLAG, in Result of a
        /// SysBuSplitInfos. An empty HEFT_ID gives an error without querying. No matching rows give
        /// an empty array. A database failure gives a container with Error set.
        /// </summary>
        public static SysBuSplitInfos GetByHeftId(string sHeft_ID, OdbcConnection con)
        {
            SysBuSplitInfos retSplits = new SysBuSplitInfos();
            List<SysBuSplitInfo> lSplits = new List<SysBuSplitInfo>();
            if (string.IsNullOrEmpty(sHeft_ID))
            {
                retSplits.Error = new CManageError("Der Parameter sHeft_ID ist ungültig.");
                return retSplits;
            }
            // Selects the same columns that Add inserts, plus BU_SPLIT_ID. Ties in BUCHFLAG have
            // no defined order.
            string sSQL = @"select BU_SPLIT_ID
      ,HEFT_ID
      ,SL_BU
      ,GKONTO
      ,BUTEXT
      ,KOST1
      ,KOST2
      ,KOSTMENGE
      ,BELEGFELD2
      ,BRUTTO
      ,NETTO
      ,MWST
      ,BUCHFLAG
      ,SPLITNR
      ,KST
      ,KTR
      ,GKONTO_BEZ_
      ,KOST_1_BEZ_
      ,KOST_2_BEZ_
      ,UKNR
      ,SYS_STRING_01
      ,SYS_STRING_02
      ,SYS_STRING_03
      ,SYS_STRING_04
      ,SYS_STRING_05
      ,SYS_STRING_06
      ,SYS_STRING_07
      ,SYS_STRING_08
      ,SYS_STRING_09
      ,SYS_STRING_10
      ,SYS_DATUM_01
      ,SYS_DATUM_02
      ,SYS_DATUM_03
      ,SYS_DATUM_04
      ,SYS_DATUM_05
      ,BU_SLPIT_GUID
from SYS_BU_SPLIT
where HEFT_ID = ?
order by BUCHFLAG";
            try
            {
                using (OdbcCommand dbCmd = new OdbcCommand(sSQL, con))
                {
                    if (con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }
                    dbCmd.Parameters.AddWithValue("", sHeft_ID);
                    using (OdbcDataReader reader = dbCmd.ExecuteReader())
                    {
                        // Columns are read by name, so their order in the select does not matter
                        // to this mapping.
                        while (reader.Read())
                        {
                            SysBuSplitInfo tmpSplit = new SysBuSplitInfo();
                            // DBNull.ToString() yields "", so a NULL text column becomes an empty
                            // string, not null.
                            tmpSplit.BELEGFELD2 = reader["BELEGFELD2"].ToString();
                            double dObj = 0.00;
                            // Numbers are read as text and parsed. A NULL or unparsable value
                            // becomes 0, because TryParse sets its out argument to 0 when it
                            // fails.
                            double.TryParse(reader["BRUTTO"].ToString(), out dObj);
                            tmpSplit.BRUTTO = dObj;
                            int iObj = 0;
                            int.TryParse(reader["BUCHFLAG"].ToString(), out iObj);
                            tmpSplit.BUCHFLAG = iObj;
                            tmpSplit.BUTEXT = reader["BUTEXT"].ToString();
                            // The value comes from column BU_SLPIT_GUID and goes into property
                            // BU_SPLIT_GUID.
                            tmpSplit.BU_SPLIT_GUID = reader["BU_SLPIT_GUID"].ToString();
                            iObj = 0;
                            int.TryParse(reader["BU_SPLIT_ID"].ToString(), out iObj);
                            tmpSplit.BU_SPLIT_ID = iObj;
                            long lObj = 0;
                            long.TryParse(reader["GKONTO"].ToString(), out lObj);
                            tmpSplit.GKONTO = lObj;
                            tmpSplit.GKONTO_BEZ_ = reader["GKONTO_BEZ_"].ToString();
                            // HEFT_ID comes from the argument, not from the row. The where clause
                            // makes the two equal.
                            tmpSplit.HEFT_ID = sHeft_ID;
                            tmpSplit.KOST1 = reader["KOST1"].ToString();
                            tmpSplit.KOST2 = reader["KOST2"].ToString();
                            tmpSplit.KOSTMENGE = reader["KOSTMENGE"].ToString();
                            tmpSplit.KOST_1_BEZ_ = reader["KOST_1_BEZ_"].ToString();
                            tmpSplit.KOST_2_BEZ_ = reader["KOST_2_BEZ_"].ToString();
                            tmpSplit.KST = reader["KST"].ToString();
                            tmpSplit.KTR = reader["KTR"].ToString();
                            dObj = 0.00;

                            double.TryParse(reader["MWST"].ToString(), out dObj);
                            tmpSplit.MWST = dObj;

                            dObj = 0.00;

                            double.TryParse(reader["NETTO"].ToString(), out dObj);
                            tmpSplit.NETTO = dObj;
                            tmpSplit.SL_BU = reader["SL_BU"].ToString();
                            iObj = 0;
                            int.TryParse(reader["SPLITNR"].ToString(), out iObj);
                            tmpSplit.SPLITNR = iObj;
                            // A NULL or unparsable date becomes 1900-01-01, never null. Callers
                            // cannot tell a stored 1900-01-01 from a missing date.
                            DateTime dtObj = new DateTime(1900, 1, 1);
                            DateTime dtDummy = new DateTime(1900, 1, 1);

                            if (!DateTime.TryParse(reader["SYS_DATUM_01"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_01 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_01 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_02"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_02 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_02 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_03"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_03 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_03 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_04"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_04 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_04 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_05"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_05 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_05 = dtObj;
                            }
                            tmpSplit.SYS_STRING_01 = reader["SYS_STRING_01"].ToString();
                            tmpSplit.SYS_STRING_02 = reader["SYS_STRING_02"].ToString();
                            tmpSplit.SYS_STRING_03 = reader["SYS_STRING_03"].ToString();
                            tmpSplit.SYS_STRING_04 = reader["SYS_STRING_04"].ToString();
                            tmpSplit.SYS_STRING_05 = reader["SYS_STRING_05"].ToString();
                            tmpSplit.SYS_STRING_06 = reader["SYS_STRING_06"].ToString();
                            tmpSplit.SYS_STRING_07 = reader["SYS_STRING_07"].ToString();
                            tmpSplit.SYS_STRING_08 = reader["SYS_STRING_08"].ToString();
                            tmpSplit.SYS_STRING_09 = reader["SYS_STRING_09"].ToString();
                            tmpSplit.SYS_STRING_10 = reader["SYS_STRING_10"].ToString();


                            int iUKNR = -1;
                            // UKNR is parsed the same way as the other integers, so a NULL value
                            // ends up as 0.
                            int.TryParse(reader["UKNR"].ToString(), out iUKNR);
                            tmpSplit.UKNR = iUKNR;
                            lSplits.Add(tmpSplit);
                        }
                    }
                }
            }
            catch(Exception excep) 
            {
               // The rows read before the failure are dropped. The returned container carries only
               // the error, with the full exception text.
               retSplits = new SysBuSplitInfos();
               retSplits.Error = new CManageError(excep.ToString());
               return retSplits;
            }
            retSplits.Result = lSplits.ToArray();
            
            return retSplits;
        }
        /// <summary>
        /// Reports whether SYS_BU_SPLIT_ARC holds at least one row whose HEFT_ID equals sArcUID.
        /// Result is true only for a count above 0.
        /// </summary>
        public static BoolResult HasArcValues(string sArcUID, OdbcConnection con) 
        {
            // The command is built outside any using block. The connection is opened before the
            // try, so an open failure reaches the caller as an exception.
            OdbcCommand dbCmd = new OdbcCommand("SELECT count(*) FROM SYS_BU_SPLIT_ARC WHERE HEFT_ID = ?",con);
            dbCmd.Parameters.AddWithValue("", sArcUID);
            BoolResult boolRes = new BoolResult();
            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }
            try
            {

                int iValue = 0;
                object  iResult = dbCmd.ExecuteScalar();
                // A null scalar or a count that int.TryParse rejects is read as "no archived
                // values".
                if (iResult  != null )
                {
                    boolRes.Result = int.TryParse(iResult.ToString(), out iValue) && iValue > 0;
                }
                else
                {
                    boolRes.Result = false;
                }

            }
            catch (Exception excep)
            {
                boolRes.Result = false;
                // On a query failure Result is false and Error is set, so callers can tell a
                // failure from an empty archive by checking Error.
                boolRes.Error = new CManageError("Ein Fehler in SysBuSplit.HasArcValues aufgetreten.", excep);
            }
            return boolRes;
        }


        /// <summary>
        /// Deletes all entries in SYS_BU_SPLIT with given HEFT_ID.
        /// </summary>       
        /// <returns>Returns a CManageError</returns>
        public static CManageError DeleteByHeftId(string sHeft_ID, OdbcConnection con)
        {
            CManageError retError = null;
            string sDefaultError = "SysBuSplit DB-Einträge können nicht gelöscht werden.";
            if (string.IsNullOrEmpty(sHeft_ID))
            {
                return new CManageError("Der Parameter sHeft_ID ist ungültig.");                
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                // The count runs first so that "nothing to delete" can return its own message. It
                // and the delete are two separate statements.
                using (OdbcCommand dbCmd = new OdbcCommand("select count(*) from SYS_BU_SPLIT where HEFT_ID = ? ", con))
                {
                    dbCmd.Parameters.AddWithValue("", sHeft_ID);             
                    
                    object oCount  =  dbCmd.ExecuteScalar();
                    int iValue = 0;
                    // A count that is missing or not an integer stops here with only the default
                    // message, and nothing is deleted.
                    if (oCount == null || !int.TryParse(oCount.ToString(), out iValue))
                    {
                        retError = new CManageError(sDefaultError);
                        return retError;
                    }
                    if (iValue == 0)
                    {
                        // The message is the default text, a line break and a note that no
                        // matching entry exists.
                        retError = new CManageError(string.Format("{0}{1}{2}", sDefaultError, Environment.NewLine, "Es existiert kein zugehöriger Eintrag in DB."));
                        return retError;
                    }
                }

                // Deletes all rows of the HEFT_ID. The number of affected rows is not checked.
                using (OdbcCommand dbCmd = new OdbcCommand("delete from SYS_BU_SPLIT where HEFT_ID = ?", con))
                {
                    dbCmd.Parameters.AddWithValue("", sHeft_ID);
                    dbCmd.ExecuteNonQuery();
                }
            }catch(Exception excep) 
            {
                // Any exception from opening, counting or deleting is folded into one error made
                // of the default text, a line break and the exception message.
                return new CManageError(string.Format("{0}{1}{2}", sDefaultError, Environment.NewLine, excep.Message));
            }
            return retError;
        }


        /// <summary>
        /// Deletes the entry in SYS_BU_SPLIT with given HEFT_ID and split GUID.
        /// </summary>       
        /// <returns>Returns a CManageError</returns>
        public static CManageError DeleteByHeftIdAndSplitId(string sHeft_ID,string sSplit_ID, OdbcConnection con)
        {
            CManageError retError = null;
            string sDefaultError = "SysBuSplit DB-Einträge können nicht gelöscht werden.";
            if (string.IsNullOrEmpty(sHeft_ID))
            {
                return new CManageError("Der Parameter sHeft_ID ist ungültig.");                
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                // sSplit_ID must be in the 32-digit upper-case form that Add stores, since the
                // comparison is on the stored text.
                using (OdbcCommand dbCmd = new OdbcCommand("select count(*) from SYS_BU_SPLIT where HEFT_ID = ?  and BU_SLPIT_GUID =?", con))
                {
                    // HEFT_ID is bound before the GUID, in the same order as their placeholders in
                    // the statement.
                    dbCmd.Parameters.AddWithValue("", sHeft_ID);
                    dbCmd.Parameters.AddWithValue("", sSplit_ID);
                    object oCount  =  dbCmd.ExecuteScalar();
                    int iValue = 0;
                    if (oCount == null || !int.TryParse(oCount.ToString(), out iValue))
                    {
                        retError = new CManageError(sDefaultError);
                        return retError;
                    }
                    if (iValue == 0)
                    {
                        retError = new CManageError(string.Format("{0}{1}{2}", sDefaultError, Environment.NewLine, "Es existiert kein zugehöriger Eintrag in DB."));
                        return retError;
                    }
                }

                using (OdbcCommand dbCmd = new OdbcCommand("delete from SYS_BU_SPLIT where HEFT_ID = ? and BU_SLPIT_GUID =?", con))
                {
                    // The delete uses the same two parameters in the same order as the count.
                    dbCmd.Parameters.AddWithValue("", sHeft_ID);
                    dbCmd.Parameters.AddWithValue("", sSplit_ID);
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception excep)
            {
                return new CManageError(string.Format("{0}{1}{2}", sDefaultError, Environment.NewLine, excep.Message));
            }
            return retError;
        }





        /// <summary>
        /// Checks field lengths in a fixed order: HEFT_ID up to 64 characters, then BUTEXT, KOST1,
        /// KOST2, KOSTMENGE, BELEGFELD2, KST, KTR and SYS_STRING_01 to SYS_STRING_10 up to 255
        /// each. It returns false with the first failing message in sNoValidMsg, and leaves
        /// sNoValidMsg unchanged when all checks pass.
        /// </summary>
        public static bool IsValid(SysBuSplitInfo sbsi, ref string sNoValidMsg) 
        {
            bool bRet = true;
            // Each failed check throws, and the catch turns the throw into the return value. A
            // null field makes .Length throw a NullReferenceException, which is caught the same
            // way, so the result is false with the runtime's message.
            try 
            {

                // Example: a HEFT_ID of 70 characters fails here with "HEFT_ID ist länger als 64
                // Zeichen", and no later field is checked.
                if (sbsi.HEFT_ID.Length > 64  ) 
                {
                    throw new Exception("HEFT_ID ist länger als 64 Zeichen");
                }
                if (sbsi.BUTEXT.Length > 255 )
                {
                    throw new Exception("BUTEXT ist länger als 255 Zeichen");
                }
                if (sbsi.KOST1.Length > 255)
                {
                    throw new Exception("KOST1 ist länger als 255 Zeichen");
                }
                if (sbsi.KOST2.Length > 255)
                {
                    throw new Exception("KOST2 ist länger als 255 Zeichen");
                }
                if (sbsi.KOSTMENGE.Length > 255)
                {
                    throw new Exception("KOSTMENGE ist länger als 255 Zeichen");
                }
                if (sbsi.BELEGFELD2.Length > 255)
                {
                    throw new Exception("BELEGFELD2 ist länger als 255 Zeichen");
                }
                if (sbsi.KST.Length > 255)
                {
                    throw new Exception("KST ist länger als 255 Zeichen");
                }
                if (sbsi.KTR.Length > 255)
                {
                    throw new Exception("KTR ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_01.Length > 255)
                {
                    throw new Exception("SYS_STRING_01 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_02.Length > 255)
                {
                    throw new Exception("SYS_STRING_02 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_03.Length > 255)
                {
                    throw new Exception("SYS_STRING_03 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_04.Length > 255)
                {
                    throw new Exception("SYS_STRING_04 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_05.Length > 255)
                {
                    throw new Exception("SYS_STRING_05 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_06.Length > 255)
                {
                    throw new Exception("SYS_STRING_06 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_07.Length > 255)
                {
                    throw new Exception("SYS_STRING_07 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_08.Length > 255)
                {
                    throw new Exception("SYS_STRING_08 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_09.Length > 255)
                {
                    throw new Exception("SYS_STRING_09 ist länger als 255 Zeichen");
                }
                if (sbsi.SYS_STRING_10.Length > 255)
                {
                    throw new Exception("SYS_STRING_10 ist länger als 255 Zeichen");
                }

            }
            catch(Exception excep) 
            {
                bRet = false;
                sNoValidMsg = excep.Message;
            }
            return bRet;
        }

        

        /// <summary>
        /// Convenience form of GetFromArc that returns the archived splits directly. When the query
        /// is not reported as successful it returns an empty array and drops the error.
        /// </summary>
        public static SysBuSplitInfo[] GetFromArc(string sHeft_ID, OdbcConnection con) 
        {
            SysBuSplitInfo[] retData = null;
            // BoolResult.ToBool decides between the filled array and the empty fallback.
            if (BoolResult.ToBool(GetFromArc(sHeft_ID, con, out retData))) 
            {
                return retData;
            }
            else 
            {
                return new SysBuSplitInfo[0];
            }
        }
        /// <summary>
        /// Reads the archived splits for one HEFT_ID from SYS_BU_SPLIT_ARC into retData. Columns,
        /// order and mapping match GetByHeftId. The outcome is reported in the returned BoolResult.
        /// </summary>
        public static BoolResult GetFromArc(string sHeft_ID, OdbcConnection con, out SysBuSplitInfo[] retData) 
        {
            BoolResult boolRes = new BoolResult() { Result = true, Error = null };
            List<SysBuSplitInfo> lSplits = new List<SysBuSplitInfo>();
            // retData is set up front so it is a non-null empty array on every early return,
            // including the empty-ID and failure paths.
            retData = new SysBuSplitInfo[0];
            if (string.IsNullOrEmpty(sHeft_ID))
            {
                boolRes.Result = false;
                boolRes.Error = new CManageError("Der Parameter sHeft_ID ist ungültig.");
                return boolRes;
            }
            // The select matches GetByHeftId except for the table, so changes to the column set
            // have to be made in both places.
            string sSQL = @"select BU_SPLIT_ID
      ,HEFT_ID
      ,SL_BU
      ,GKONTO
      ,BUTEXT
      ,KOST1
      ,KOST2
      ,KOSTMENGE
      ,BELEGFELD2
      ,BRUTTO
      ,NETTO
      ,MWST
      ,BUCHFLAG
      ,SPLITNR
      ,KST
      ,KTR
      ,GKONTO_BEZ_
      ,KOST_1_BEZ_
      ,KOST_2_BEZ_
      ,UKNR
      ,SYS_STRING_01
      ,SYS_STRING_02
      ,SYS_STRING_03
      ,SYS_STRING_04
      ,SYS_STRING_05
      ,SYS_STRING_06
      ,SYS_STRING_07
      ,SYS_STRING_08
      ,SYS_STRING_09
      ,SYS_STRING_10
      ,SYS_DATUM_01
      ,SYS_DATUM_02
      ,SYS_DATUM_03
      ,SYS_DATUM_04
      ,SYS_DATUM_05
      ,BU_SLPIT_GUID
from SYS_BU_SPLIT_ARC
where HEFT_ID = ?
order by BUCHFLAG";
            try
            {
                using (OdbcCommand dbCmd = new OdbcCommand(sSQL, con))
                {
                    if (con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }
                    dbCmd.Parameters.AddWithValue("", sHeft_ID);
                    using (OdbcDataReader reader = dbCmd.ExecuteReader())
                    {
                        // Each row is mapped with the same rules as GetByHeftId. NULL text becomes
                        // "", NULL numbers become 0 and NULL dates become 1900-01-01.
                        while (reader.Read())
                        {
                            SysBuSplitInfo tmpSplit = new SysBuSplitInfo();
                            tmpSplit.BELEGFELD2 = reader["BELEGFELD2"].ToString();
                            double dObj = 0.00;
                            double.TryParse(reader["BRUTTO"].ToString(), out dObj);
                            tmpSplit.BRUTTO = dObj;
                            int iObj = 0;
                            int.TryParse(reader["BUCHFLAG"].ToString(), out iObj);
                            tmpSplit.BUCHFLAG = iObj;
                            tmpSplit.BUTEXT = reader["BUTEXT"].ToString();
                            tmpSplit.BU_SPLIT_GUID = reader["BU_SLPIT_GUID"].ToString();
                            iObj = 0;
                            int.TryParse(reader["BU_SPLIT_ID"].ToString(), out iObj);
                            tmpSplit.BU_SPLIT_ID = iObj;
                            long lObj = 0;
                            long.TryParse(reader["GKONTO"].ToString(), out lObj);
                            tmpSplit.GKONTO = lObj;
                            tmpSplit.GKONTO_BEZ_ = reader["GKONTO_BEZ_"].ToString();
                            tmpSplit.HEFT_ID = sHeft_ID;
                            tmpSplit.KOST1 = reader["KOST1"].ToString();
                            tmpSplit.KOST2 = reader["KOST2"].ToString();
                            tmpSplit.KOSTMENGE = reader["KOSTMENGE"].ToString();
                            tmpSplit.KOST_1_BEZ_ = reader["KOST_1_BEZ_"].ToString();
                            tmpSplit.KOST_2_BEZ_ = reader["KOST_2_BEZ_"].ToString();
                            tmpSplit.KST = reader["KST"].ToString();
                            tmpSplit.KTR = reader["KTR"].ToString();
                            dObj = 0.00;

                            double.TryParse(reader["MWST"].ToString(), out dObj);
                            tmpSplit.MWST = dObj;

                            dObj = 0.00;

                            double.TryParse(reader["NETTO"].ToString(), out dObj);
                            tmpSplit.NETTO = dObj;
                            tmpSplit.SL_BU = reader["SL_BU"].ToString();
                            iObj = 0;
                            int.TryParse(reader["SPLITNR"].ToString(), out iObj);
                            tmpSplit.SPLITNR = iObj;
                            // The 1900-01-01 fallback applies to all five dates, so archived
                            // splits never carry a null date either.
                            DateTime dtObj = new DateTime(1900, 1, 1);
                            DateTime dtDummy = new DateTime(1900, 1, 1);

                            if (!DateTime.TryParse(reader["SYS_DATUM_01"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_01 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_01 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_02"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_02 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_02 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_03"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_03 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_03 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_04"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_04 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_04 = dtObj;
                            }
                            if (!DateTime.TryParse(reader["SYS_DATUM_05"].ToString(), out dtObj))
                            {

                                tmpSplit.SYS_DATUM_05 = dtDummy;
                            }
                            else
                            {
                                tmpSplit.SYS_DATUM_05 = dtObj;
                            }
                            tmpSplit.SYS_STRING_01 = reader["SYS_STRING_01"].ToString();
                            tmpSplit.SYS_STRING_02 = reader["SYS_STRING_02"].ToString();
                            tmpSplit.SYS_STRING_03 = reader["SYS_STRING_03"].ToString();
                            tmpSplit.SYS_STRING_04 = reader["SYS_STRING_04"].ToString();
                            tmpSplit.SYS_STRING_05 = reader["SYS_STRING_05"].ToString();
                            tmpSplit.SYS_STRING_06 = reader["SYS_STRING_06"].ToString();
                            tmpSplit.SYS_STRING_07 = reader["SYS_STRING_07"].ToString();
                            tmpSplit.SYS_STRING_08 = reader["SYS_STRING_08"].ToString();
                            tmpSplit.SYS_STRING_09 = reader["SYS_STRING_09"].ToString();
                            tmpSplit.SYS_STRING_10 = reader["SYS_STRING_10"].ToString();


                            int iUKNR = -1;
                            int.TryParse(reader["UKNR"].ToString(), out iUKNR);
                            tmpSplit.UKNR = iUKNR;
                            lSplits.Add(tmpSplit);
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                // On failure Result is false, Error holds the full exception text, and retData
                // stays the empty array. Rows read before the failure are discarded.
                boolRes.Result = false;
                boolRes.Error = new CManageError(excep.ToString());
                return boolRes;
            }
            // retData is replaced only after every row has been read, so callers get either all
            // rows or none.
            retData = lSplits.ToArray();
            return boolRes;
        }
    }
}
