/*
 * Maintains company rows in SYS_COMPANYS over ODBC. Add, edit and delete return status codes,
 * while the two lookups return an ID list or a single CCompany. All methods share one connection,
 * created lazily from the system context's ConnStrUD, which each method opens through OpenDB and
 * closes through CloseDB. Because of this, a call made while another still holds the connection
 * open gets -2 or an empty result. The write methods return 0 on success, -1 without a context, -2
 * when the connection cannot open, -3 when the command throws and -4 when no row was affected.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace common_cs.Company
{
    /// <summary>
    /// Class to manager all company entries in SYS_COMPANYS table.
    /// </summary>
    public class CCompanyManager
    {
        /// <summary>
        /// Created on the first OpenDB and reused afterwards; after each call it is closed, not
        /// disposed.
        /// </summary>
        private OdbcConnection _con = null;
        private Dralalio.Context.CSystemContext _systemContext = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CCompanyManager(Dralalio.Context.CSystemContext systemContext)
        {
            // A null context is rejected here, so the -1 checks below do not trigger for objects
            // built through this constructor.
            if (systemContext == null)
            {
                throw new Exception("CSystemContext darf nicht 'null' sein.");
            }
            _systemContext = systemContext;
        }

        /// <summary>
        /// Adds an company entry to the database.
        /// </summary>
        public int AddCompany(String gCompanyId, String sName, String sDescription, String sContactPerson, String sEmail)
        {
            if (_systemContext == null) return -1;
            if (!OpenDB()) return -2;

            OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_COMPANYS(ID, NAME, BESCHREIBUNG, KONTAKTPERSON, EMAIL) VALUES(?,?,?,?,?)", _con);
            // gCompanyId must not be null, because ToString on it throws outside the try.
            cmd.Parameters.AddWithValue("", gCompanyId.ToString());
            cmd.Parameters.AddWithValue("", sName);
            cmd.Parameters.AddWithValue("", sDescription);
            cmd.Parameters.AddWithValue("", sContactPerson);
            cmd.Parameters.AddWithValue("", sEmail);


            int result = 0;
            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                CloseDB();
                return -3;
            }
            CloseDB();

            // -4 covers an insert that reported zero affected rows.
            if (result < 1) return -4;
            return 0;
        }

        /// <summary>
        /// Changes a company entry in the database.
        /// </summary>
        public int EditCompany(String gCompanyId, String sName, String sDescription, String sContactPerson, String sEmail)
        {
            if (_systemContext == null) return -1;
            if (!OpenDB()) return -2;

            // The parameters are positional, so the ID is added last to match the WHERE
            // placeholder that follows the four SET values.
            OdbcCommand cmd = new OdbcCommand("UPDATE SYS_COMPANYS SET NAME = ?, BESCHREIBUNG = ?, KONTAKTPERSON = ?, EMAIL = ? WHERE ID = ?", _con);
            cmd.Parameters.AddWithValue("", sName);
            cmd.Parameters.AddWithValue("", sDescription);
            cmd.Parameters.AddWithValue("", sContactPerson);
            cmd.Parameters.AddWithValue("", sEmail);
            cmd.Parameters.AddWithValue("", gCompanyId);

            int result = 0;
            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                CloseDB();
                return -3;
            }
            CloseDB();

            // An ID with no matching row yields -4, not an error.
            if (result < 1) return -4;
            return 0;
        }

        /// <summary>
        /// Deletes an company entry in the database.
        /// </summary>
        public int DeleteCompany(String gCompanyId)
        {
            if (_systemContext == null) return -1;
            if (!OpenDB()) return -2;

            OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_COMPANYS WHERE ID=?", _con);
            cmd.Parameters.AddWithValue("", gCompanyId.ToString());


            int result = 0;
            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                CloseDB();
                return -3;
            }
            CloseDB();


            if (result < 1) return -4;
            return 0;
        }

        /// <summary>
        /// Get all Company GUIDs in the database.
        /// </summary>
        public String[] GetCompanyIds()
        {
            List<String> ids = new List<String>();
            // Unlike the write methods, the lookups throw on a missing context instead of
            // returning a code.
            if (_systemContext == null)
            {
                throw new Exception("CSystemContext darf nicht 'null' sein.");
            }

            // If the connection cannot open, an empty array is returned. A query error propagates
            // after finally has closed the connection.
            if (OpenDB())
            {
                OdbcCommand cmd = new OdbcCommand("SELECT ID FROM SYS_COMPANYS", _con);
                try
                {
                    OdbcDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        ids.Add(reader["ID"].ToString());
                    }
                    reader.Close();
                }
                finally
                {
                    CloseDB();
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Returns a CCompany instance from the given company guid if it exits.
        /// </summary>
        public CCompany GetCompanyFromId(String gCompany)
        {
            CCompany ret = null;
            if (_systemContext == null)
            {
                throw new Exception("CSystemContext darf nicht 'null' sein.");
            }
            if (OpenDB())
            {
                OdbcCommand cmd = new OdbcCommand("SELECT ID, NAME, BESCHREIBUNG, KONTAKTPERSON, EMAIL FROM SYS_COMPANYS WHERE ID = ?", _con);
                cmd.Parameters.AddWithValue("", gCompany.ToString());
                try
                {
                    OdbcDataReader reader = cmd.ExecuteReader();
                    // Only the first matching row is used. No match, or a failed open, returns
                    // null.
                    if (reader.Read())
                    {
                        ret = new CCompany(reader["ID"].ToString(), reader["NAME"].ToString(), reader["BESCHREIBUNG"].ToString(),
                            reader["KONTAKTPERSON"].ToString(), reader["EMAIL"].ToString());
                    }
                    reader.Close();
                }
                finally
                {
                    CloseDB();
                }
            }
            return ret;
        }

        private bool OpenDB()
        {
            bool bret = true;
            if (_con == null)
            {
                _con = new System.Data.Odbc.OdbcConnection(_systemContext.Data.DBContext.ConnStrUD);
            }
            try
            {
                // Opening a connection that is already open throws and is reported as false, which
                // is why each method pairs OpenDB with CloseDB.
                _con.Open();
            }
            catch (Exception)
            {
                bret = false;
            }
            return bret;
        }

        private bool CloseDB()
        {
            bool bret = true;

            try
            {
                // Errors on close are swallowed, and callers ignore the result.
                _con.Close();
            }
            catch (Exception)
            {
                bret = false;
            }
            return bret;
        }

    }
}
