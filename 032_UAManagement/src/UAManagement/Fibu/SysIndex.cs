/*
 * Reads, deletes and rewrites rows of SYS_INDEX, where each row is one NAME/WERT pair filed under
 * a HEFT_ID string. Every method takes an OdbcConnection from the caller and opens it if it is not
 * already open. None of them closes it, so the caller owns its lifetime. Reads map rows to
 * SysIndexInfo objects. SaveToDB replaces the whole set for a HEFT_ID: it deletes the existing
 * rows first, then inserts one row per dictionary entry. Database errors are rethrown to the
 * caller rather than turned into return values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class SysIndex
    {
        /// <summary>
        /// Returns every row for the given HEFT_ID, or an empty array when none match. HEFT_ID on
        /// each item is copied from the argument, not read from the column. The (int) cast needs
        /// the driver to return ID as Int32, otherwise InvalidCastException is thrown.
        /// </summary>
        public static SysIndexInfo[] GetAllByHeftID(string sHeftID, OdbcConnection _OdbcCon)
        {
            if (_OdbcCon.State != ConnectionState.Open)
            {
                _OdbcCon.Open();
            }

            List<SysIndexInfo> _Liste = new List<SysIndexInfo>();

            var sSQL = "SELECT ID, HEFT_ID, NAME, WERT FROM SYS_INDEX WHERE HEFT_ID=?";

            try
            {
                OdbcCommand myCmd = new OdbcCommand(sSQL, _OdbcCon);
                // ODBC binds '?' markers by position, so the name passed here is ignored and only
                // the order of AddWithValue calls matters.
                myCmd.Parameters.AddWithValue("HEFT_ID", sHeftID);

                using (OdbcDataReader myReader = myCmd.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        _Liste.Add(new SysIndexInfo
                        {
                            ID = (int)myReader["ID"],
                            NAME = myReader["NAME"].ToString(),
                            WERT = myReader["WERT"].ToString(),
                            HEFT_ID = sHeftID
                        });

                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return _Liste.ToArray();

        }

        /// <summary>
        /// Returns null when no row matches. If several rows match, each read overwrites _Item, so
        /// the last row returned wins. Only ID, NAME and WERT are filled.
        /// </summary>
        public static SysIndexInfoBase GetByHeftAndName(string sHeftID, string sName, OdbcConnection _OdbcCon)
        {
            if (_OdbcCon.State != ConnectionState.Open)
            {
                _OdbcCon.Open();
            }

            string sSQL = "SELECT ID, HEFT_ID, NAME, WERT FROM SYS_INDEX WHERE HEFT_ID=? AND NAME=?";

            OdbcCommand myCmd = new OdbcCommand(sSQL, _OdbcCon);

            myCmd.Parameters.AddWithValue("HEFT_ID", sHeftID);
            myCmd.Parameters.AddWithValue("NAME", sName);

            SysIndexInfo _Item = null;

            using (OdbcDataReader myReader = myCmd.ExecuteReader())
            {

                while (myReader.Read())
                {
                    _Item = new SysIndexInfo();

                    _Item.ID = (int)myReader["ID"];
                    _Item.NAME = myReader["NAME"].ToString();
                    _Item.WERT = myReader["WERT"].ToString();
                }
            }

            return _Item;
        }

        /// <summary>
        /// Removes all rows for the HEFT_ID and returns true whenever no exception occurs,
        /// including when no row existed. The number of deleted rows is not reported.
        /// </summary>
        public static Boolean DeleteByHeft(string sHeftID, OdbcConnection _OdbcCon)
        {

            if (_OdbcCon.State != ConnectionState.Open)
            {
                _OdbcCon.Open();
            }

            Boolean _Result = true;

            try
            {

                OdbcCommand myCmd = new OdbcCommand("DELETE FROM SYS_INDEX WHERE HEFT_ID=?", _OdbcCon);
                myCmd.Parameters.AddWithValue("HEFT_ID", sHeftID);
                // Allows the delete up to 60 seconds, above the provider's default of 30.
                myCmd.CommandTimeout = 60;
                myCmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }


            return _Result;
        }

        /// <summary>
        /// Example: {"A":"1","B":null} with HEFT_ID "H" deletes all H rows, then inserts (H,A,"1")
        /// and (H,B,""). The statements are not grouped here, so an exception part-way leaves the
        /// old rows deleted and only the earlier entries inserted.
        /// </summary>
        public static Boolean SaveToDB(Dictionary<String, String> _IndexDict, String sHEFT_ID, OdbcConnection _OdbcCon)
        {
            if (_OdbcCon.State != ConnectionState.Open)
            {
                _OdbcCon.Open();
            }

            Boolean _Result = true;

            try
            {
                OdbcCommand myCmd = new OdbcCommand("DELETE FROM SYS_INDEX WHERE HEFT_ID=?", _OdbcCon);
                myCmd.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);
                myCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }

            foreach (var _Item in _IndexDict)
            {


                try
                {
                    OdbcCommand myCmd = new OdbcCommand("INSERT INTO SYS_INDEX (" +
                                                                  "HEFT_ID, " +
                                                                  "NAME, " +
                                                                  "WERT) " +
                                                                  "VALUES (?,?,?)", _OdbcCon);
                    myCmd.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);
                    myCmd.Parameters.AddWithValue("NAME", _Item.Key);
                    // A null value is stored as an empty string. Keys need no such guard because a
                    // Dictionary cannot hold a null key.
                    myCmd.Parameters.AddWithValue("WERT", _Item.Value ?? "");
                    myCmd.ExecuteNonQuery();

                }
                catch
                {
                    throw;
                }
            }



            return _Result;
        }
    }

    [DebuggerDisplay("ID = {ID} - NAME= {NAME} - WERT = {WERT}")]
    public class SysIndexInfoBase
    {
        public int ID { get; set; }
        public string NAME { get; set; }
        public string WERT { get; set; }
    }

    /// <summary>
    /// The full row shape, as returned by GetAllByHeftID. GetByHeftAndName declares only the base
    /// type.
    /// </summary>
    public class SysIndexInfo : SysIndexInfoBase
    {
        public String HEFT_ID { get; set; }
    }
}
