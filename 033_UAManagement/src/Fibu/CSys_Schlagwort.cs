/*
 * Stores, changes, deletes and reads rows of SYS_SCHLAGWOERTER over ODBC by filling the hooks of
 * the generic CDBRecordset base class. Each method builds its own command on the connection it is
 * given and returns a Result whose first argument is true with the exception message when an
 * exception was caught, and false with an empty message otherwise. SelectByKey builds an ID filter
 * and hands it to SelectByWhere, so both reads share one row mapping.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Zugriffsklasse für Tabelle SYS_SCHLAGWOERTER
    /// </summary>
    public class CSys_Schlagwort : CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>
    {
        protected override Result InsertRecord(CSys_SchlagwortInfo info, OdbcConnection con)
        {
            // The key is made here, not by the database: format "N" gives 32 hex digits without
            // hyphens, upper-cased.
            string id = Guid.NewGuid().ToString("N").ToUpper();

            try
            {
                OdbcCommand insertCommmand = new OdbcCommand("INSERT INTO SYS_SCHLAGWOERTER (ID,ID_GRUPPE,SCHLAGWORT) VALUES(?, ?, " +
                    "?)", con);
                // ODBC binds by position to the ? markers, so names stay empty and the order of
                // the AddWithValue calls must match the column list.
                insertCommmand.Parameters.AddWithValue("", id);
                // A null field is written as an empty string rather than a database null.
                insertCommmand.Parameters.AddWithValue("", (info.ID_GRUPPE == null) ? "" : info.ID_GRUPPE);
                insertCommmand.Parameters.AddWithValue("", (info.SCHLAGWORT == null) ? "" : info.SCHLAGWORT);
                 insertCommmand.ExecuteNonQuery();


                // The new key is stored on the passed info only after the insert ran, so the
                // caller sees the generated ID in the returned Result.
                info.PKey = new CSys_SchlagwortKey();
                info.PKey.ID = id;

            }
            catch (Exception ex)
            {
                return new Result(true, ex.Message, info);
            }
            return new Result(false, "", info);
        }




        protected override Result ModifyRecord(CSys_SchlagwortInfo info, OdbcConnection con)
        {
            try
            {
                OdbcCommand updateCommand = new OdbcCommand("UPDATE SYS_SCHLAGWOERTER SET ID_GRUPPE = ?, SCHLAGWORT = ? WHERE ID = ?", con);
                updateCommand.Parameters.AddWithValue("", (info.ID_GRUPPE == null) ? "" : info.ID_GRUPPE);
                updateCommand.Parameters.AddWithValue("", (info.SCHLAGWORT == null) ? "" : info.SCHLAGWORT);
                // Added last because the WHERE placeholder is the third marker.
                updateCommand.Parameters.AddWithValue("", info.PKey.ID);
                updateCommand.ExecuteNonQuery();


            }
            catch (Exception ex)
            {
                return new Result(true, ex.Message, info);
            }
            return new Result(false, "", info);
        }


        protected override Result DeleteRecord(CSys_SchlagwortKey key, OdbcConnection con)
        {
            CSys_SchlagwortInfo info = new CSys_SchlagwortInfo();
            info.PKey.ID = key.ID;
            try
            {
                OdbcCommand deleteCommand = new OdbcCommand("DELETE FROM SYS_SCHLAGWOERTER WHERE ID = ?", con);
                deleteCommand.Parameters.AddWithValue("", key.ID);
                deleteCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new Result(true, ex.Message, info);
            }
            return new Result(false, "", info);
        }


        protected override Result SelectByWhere(string sFilter, OdbcConnection con)
        {
             List<CSys_SchlagwortInfo> infos = new List<CSys_SchlagwortInfo>();

            try
            {
                OdbcCommand selectCommand = new OdbcCommand(string.Format("SELECT * from SYS_SCHLAGWOERTER WHERE {0}", sFilter), con);
                using (OdbcDataReader selectReader = selectCommand.ExecuteReader())
                while (selectReader.Read())
                {
                     CSys_SchlagwortInfo info = new CSys_SchlagwortInfo();
                     // A database null read here becomes an empty string via ToString.
                     info.PKey.ID = selectReader["ID"].ToString();
                     info.ID_GRUPPE = selectReader["ID_GRUPPE"].ToString();
                     info.SCHLAGWORT = selectReader["SCHLAGWORT"].ToString();
                     infos.Add(info);
                 }
            }
            catch (Exception ex)
            {
                // On failure the rows read before the exception are still returned.
                return new Result(true, ex.Message, infos.ToArray());
            }
            return new Result(false, "", infos.ToArray());
        }


        protected override Result SelectByKey(CSys_SchlagwortKey key, OdbcConnection con)
        {
            // Single quotes are doubled before the ID goes into a quoted literal, e.g. O'A becomes
            // O''A; a null ID becomes an empty one.
            string id = (key.ID == null) ? "" : key.ID.Replace("'", "''");
            return SelectByWhere(string.Format("ID = '{0}'", id), con);
        }

    }
}
