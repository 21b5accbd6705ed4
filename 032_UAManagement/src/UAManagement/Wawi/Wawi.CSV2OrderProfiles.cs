/*
 * Manages SYS_CSV2ORDER_PROFILES rows (ID and PROFILENAME) and works with CSV2OrderFieldidx on a
 * profile's field mappings. Delete removes the mappings before the profile row, and
 * CopyFieldIdxValuesFromCSV2ORDER_ID clones one profile's mappings under another profile's ID.
 * Readers map rows through SetCSV2OrderProfileInfoProps, which fills only ID and PROFILENAME. Each
 * method opens the passed connection when needed and never closes it. Delete rethrows, the
 * BoolResult methods return the exception message, the list readers return null, and
 * CheckProfileExistance and GetByProfilename let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    public class CSV2OrderProfiles
    {
        /// <summary>
        /// Deletes the profile's field mappings first, ignoring their BoolResult, then deletes the
        /// profile row that matches both name and ID. Exceptions are rethrown, so the method either
        /// returns true or throws. It also returns true when no profile row matched.
        /// </summary>
        public static bool Delete(CSV2OrderProfileInfo ProfilInfo, OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                CSV2OrderFieldidx.DeleteByProfileID(ProfilInfo.ID, con);

                using (OdbcCommand comm = new OdbcCommand(@"DELETE FROM SYS_CSV2ORDER_PROFILES WHERE PROFILENAME = ? AND ID = ?", con))
                {
                    comm.Parameters.AddWithValue("", ProfilInfo.PROFILENAME);
                    comm.Parameters.AddWithValue("", ProfilInfo.ID);
                    comm.ExecuteNonQuery();

                    return true;
                }
            }

            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// True when at least one profile has exactly this name. The count is parsed from its
        /// string form, so any numeric type the driver returns for COUNT(*) works. A null or
        /// unparsable result counts as not found.
        /// </summary>
        public static bool CheckProfileExistance(string sProfileName, OdbcConnection _OdbcCon)
        {
            bool bReturnValue = false;
            if (_OdbcCon.State != ConnectionState.Open)
                _OdbcCon.Open();

            using (OdbcCommand comm = new OdbcCommand(@"SELECT COUNT(*) FROM SYS_CSV2ORDER_PROFILES WHERE PROFILENAME=?", _OdbcCon))
            {
                comm.Parameters.AddWithValue("PROFILENAME", sProfileName);
                var x = comm.ExecuteScalar();
                if (x != null)
                {
                    int val = 0;
                    if (int.TryParse(x.ToString(), out val))
                    {
                        if (val > 0)
                            bReturnValue = true;
                    }
                }

            }



            return bReturnValue;
        }

        /// <summary>
        /// Renames the profile with the given ID; zero matched rows still count as success.
        /// </summary>
        public static BoolResult UpdateByUID(OdbcConnection _OdbcCon, CSV2OrderProfileInfo _UpdateProfile)
        {
            BoolResult bRet = new BoolResult(true, string.Empty);
            try
            {
                if (_OdbcCon.State != ConnectionState.Open)
                    _OdbcCon.Open();

                string sql = @"UPDATE SYS_CSV2ORDER_PROFILES SET PROFILENAME=? 
                                                                          WHERE ID=?";
                using (OdbcCommand comm = new OdbcCommand(sql, _OdbcCon))
                {
                    comm.Parameters.AddWithValue("", _UpdateProfile.PROFILENAME);
                    comm.Parameters.AddWithValue("", _UpdateProfile.ID);
                    comm.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {
                bRet.Error = new CManageError(ex.Message.ToString());
                bRet.Result = false;
            }
            return bRet;
        }

        /// <summary>
        /// Copies each field mapping of the source profile to the destination profile, giving every
        /// copy a new ID. The objects come fresh from GetAllByProfileID, so changing them leaves
        /// the source rows untouched. A failed read (null) is treated like an empty source and
        /// reports success.
        /// </summary>
        public static BoolResult CopyFieldIdxValuesFromCSV2ORDER_ID(string sSourceProfileID, string sDestProfileID, OdbcConnection odbcCon)
        {
            BoolResult bRet = new BoolResult(true, string.Empty);
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            try
            {

                var idxValues = CSV2OrderFieldidx.GetAllByProfileID(sSourceProfileID, odbcCon);

                if (idxValues != null && idxValues.Length > 0)
                {
                    foreach (CSV2OrderFieldidxInfo fieldIDX in idxValues)
                    {
                        fieldIDX.ID_CSV2ORDER = sDestProfileID;
                        // Format "N" writes the 32 hex digits with no hyphens or braces.
                        fieldIDX.ID = Guid.NewGuid().ToString("N");

                        // The bool result is not checked, so single rows can fail while the method
                        // still reports success; STD_VALUE is copied along with the row.
                        CSV2OrderFieldidx.WriteToDB(fieldIDX, odbcCon);
                    }
                }

            }
            catch (Exception ex)
            {
                bRet.Result = false;
                bRet.Error = new CManageError(ex.Message.ToString());
            }

            return bRet;
        }
        /// <summary>
        /// Runs the same statement as UpdateByUID: the row is chosen by ID and PROFILENAME is the
        /// new value written. A profile therefore cannot be found by its old name here.
        /// </summary>
        public static BoolResult UpdateByProfileName(OdbcConnection odbcCon, CSV2OrderProfileInfo _UpdateProfile)
        {
            BoolResult bRet = new BoolResult(true, string.Empty);
            try
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                string sql = @"UPDATE SYS_CSV2ORDER_PROFILES SET PROFILENAME=? 
                                                                          WHERE ID=?";
                using (OdbcCommand comm = new OdbcCommand(sql, odbcCon))
                {
                    comm.Parameters.AddWithValue("", _UpdateProfile.PROFILENAME);
                    comm.Parameters.AddWithValue("", _UpdateProfile.ID);
                    comm.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {
                bRet.Error = new CManageError(ex.Message.ToString());
                bRet.Result = false;
            }
            return bRet;
        }

        /// <summary>
        /// Get-Methode aller Wareneingangsprofile
        /// </summary>
        /// <param name="con">Datenbankverbindung</param>
        /// <returns>Liste mit CSV2OrderProfileInfo</returns>
        public static List<CSV2OrderProfileInfo> GetAll(OdbcConnection con)
        {
            List<CSV2OrderProfileInfo> Profile = new List<CSV2OrderProfileInfo>();
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                OdbcCommand comm = new OdbcCommand("", con);
                // Excludes profiles whose ID contains STD_PROFILE; in LIKE the underscore matches
                // any single character. GetAllWithSTD runs the same query without this filter.
                comm.CommandText = "select * from SYS_CSV2ORDER_PROFILES WHERE ID NOT LIKE '%STD_PROFILE%'";
                using (OdbcDataReader r = comm.ExecuteReader())
                {
                    while (r.Read())
                    {
                        CSV2OrderProfileInfo info = new CSV2OrderProfileInfo();
                        CSV2OrderProfiles.SetCSV2OrderProfileInfoProps(r, info);
                        Profile.Add(info);
                    }
                }
            }
            catch (Exception)
            {
                // Null signals failure; an empty list means no matching rows.
                return null;
            }
            return Profile;
        }

        /// <summary>
        /// Returns all profiles, including those GetAll filters out; null on error.
        /// </summary>
        public static List<CSV2OrderProfileInfo> GetAllWithSTD(OdbcConnection con)
        {
            List<CSV2OrderProfileInfo> Profile = new List<CSV2OrderProfileInfo>();
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                OdbcCommand comm = new OdbcCommand("", con);
                comm.CommandText = "select * from SYS_CSV2ORDER_PROFILES";
                using (OdbcDataReader r = comm.ExecuteReader())
                {
                    while (r.Read())
                    {
                        CSV2OrderProfileInfo info = new CSV2OrderProfileInfo();
                        CSV2OrderProfiles.SetCSV2OrderProfileInfoProps(r, info);
                        Profile.Add(info);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return Profile;
        }

        /// <summary>
        /// Never returns null. Without a matching row, ID and PROFILENAME stay null; with several
        /// rows of the same name, the last row read supplies the ID.
        /// </summary>
        public static CSV2OrderProfileInfo GetByProfilename(string sPROFILNAME, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();
            CSV2OrderProfileInfo fiInfo = new CSV2OrderProfileInfo();
            using (OdbcCommand comm = new OdbcCommand(@"SELECT * FROM SYS_CSV2ORDER_PROFILES WHERE PROFILENAME = ?", odbcCon))
            {
                comm.Parameters.AddWithValue("", sPROFILNAME);
                using (OdbcDataReader read = comm.ExecuteReader())
                {
                    while (read.Read())
                    {
                        fiInfo.PROFILENAME = sPROFILNAME;
                        fiInfo.ID = read["ID"].ToString();
                    }
                }
            }
            return fiInfo;
        }

        /// <summary>
        /// Inserts only ID and PROFILENAME from the object, so WE_INTERVAL is not written. The
        /// caller must set ID; insert errors go into the BoolResult.
        /// </summary>
        public static BoolResult WriteToDB(CSV2OrderProfileInfo _ProfileInfo, OdbcConnection _OdbcCon)
        {
            BoolResult bRet = new BoolResult(true, string.Empty);
            if (_OdbcCon.State != ConnectionState.Open)
                _OdbcCon.Open();
            try
            {

                using (OdbcCommand comm = new OdbcCommand(@"INSERT INTO SYS_CSV2ORDER_PROFILES(ID, PROFILENAME) VALUES (?,?)", _OdbcCon))
                {

                    comm.Parameters.AddWithValue("ID", _ProfileInfo.ID);
                    comm.Parameters.AddWithValue("PROFILENAME", _ProfileInfo.PROFILENAME);
                    comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                bRet.Result = false;
                bRet.Error = new CManageError(ex.Message.ToString());
            }

            return bRet;
        }

        /// <summary>
        /// Copies ID and PROFILENAME from the reader's current row, turning SQL NULL into an empty
        /// string. The reader must already be positioned on a row.
        /// </summary>
        public static void SetCSV2OrderProfileInfoProps(OdbcDataReader _OdbcReader, CSV2OrderProfileInfo _ProfileInfo)
        {
            _ProfileInfo.ID = _OdbcReader["ID"] == DBNull.Value ? "" : _OdbcReader["ID"].ToString();
            _ProfileInfo.PROFILENAME = _OdbcReader["PROFILENAME"] == DBNull.Value ? "" : _OdbcReader["PROFILENAME"].ToString();

        }


    }
}
