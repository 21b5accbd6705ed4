/*
 * Stores and reads named ODBC query definitions in the ERPQUERYS table, each with a data source
 * name, a user, a Blowfish-encrypted password and the query text. ERPQuery's static methods take
 * an OdbcConnection that must already be open and run positional-parameter commands on it.
 * ERPQueryInfo carries one row between those methods and the caller. Create and Update encrypt the
 * password before writing. GetById and GetAll return the stored ciphertext unchanged, so after a
 * read the caller holds encrypted text.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

using UAManagement.Helpers;



namespace UAManagement.Fibu { 
public class ERPQuery
{


    /// <summary>
    /// The row gets a new GUID as its ID, written as 32 uppercase hex characters, and is then
    /// inserted. If no row is inserted, the returned info still carries that ID but has Error set,
    /// so callers must check Error, not null.
    /// </summary>
    public static ERPQueryInfo Create(string sDSN, string sName, string sUsr, string sPasswd, string sQuery, OdbcConnection con)
	{
        ERPQueryInfo info = new ERPQueryInfo();
        info.ID = Guid.NewGuid().ToString("N").ToUpper();
        info.DSN = sDSN;
        info.NAME = sName;
        info.USR = sUsr;
        Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
        info.PASSWD = bf.Encrypt(sPasswd);
        info.QUERY = sQuery;

        // The parameters have no names, so the order of the AddWithValue calls must match the
        // order of the question marks in the statement.
        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "insert into ERPQUERYS(ID,DSN,NAME,USR,PASSWD,QUERY) values (?,?,?,?,?,?)";
        cmd.Parameters.AddWithValue("",info.ID);
        cmd.Parameters.AddWithValue("",info.DSN);
        cmd.Parameters.AddWithValue("",info.NAME);
        cmd.Parameters.AddWithValue("",info.USR);
        cmd.Parameters.AddWithValue("",info.PASSWD);
        cmd.Parameters.AddWithValue("",info.QUERY);
        int nRes = cmd.ExecuteNonQuery();
        if (nRes == 0) {
            info.Error = new CManageError("Fehler beim Erstellen des datenbankeintrags.");
            return info;
        }
        return info;
    }



    /// <summary>
    /// Expects info.PASSWD to hold plaintext on entry and overwrites it on the passed object with
    /// the ciphertext that is written. An object read by GetById already holds ciphertext in
    /// PASSWD, and Update encrypts it once more.
    /// </summary>
    public static BoolResult Update(ERPQueryInfo info, OdbcConnection con)
    {
        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "update ERPQUERYS set DSN=?,NAME=?,USR=?,PASSWD=?,QUERY=? where ID=?";
        // The ID is added last because its question mark comes last, in the where clause.
        cmd.Parameters.AddWithValue("",info.DSN);
        cmd.Parameters.AddWithValue("",info.NAME);
        cmd.Parameters.AddWithValue("",info.USR);
        Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
        info.PASSWD = bf.Encrypt(info.PASSWD);
        cmd.Parameters.AddWithValue("",info.PASSWD);
        cmd.Parameters.AddWithValue("",info.QUERY);
        cmd.Parameters.AddWithValue("",info.ID);

        int nRes = cmd.ExecuteNonQuery();
        // Zero affected rows means no row has the given ID; this is reported as a failed
        // BoolResult rather than an exception.
        if (nRes == 0) {
            return new BoolResult(false, "Fehler beim Aktualisieren des Datenbankeintrags.");
        }

        return new BoolResult(true, null);
    }



    public static BoolResult Delete(string sID,OdbcConnection con)
    {
        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "delete from ERPQUERYS  where ID=?";
        cmd.Parameters.AddWithValue("",sID);
        int nRes = cmd.ExecuteNonQuery();
        if (nRes == 0) {
            return new BoolResult(false, "Fehler beim Löschen des Datenbankeintrags.");
        }
        return new BoolResult(true, null);
    }


    /// <summary>
    /// When no row matches, this returns a new info whose fields are all null and whose Error is
    /// unset, so the caller can tell the row is absent only by the null ID.
    /// </summary>
    public static ERPQueryInfo GetById(string sID, OdbcConnection con)
    {
        ERPQueryInfo info = new ERPQueryInfo();

        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "select * from ERPQUERYS  where ID=?";
        cmd.Parameters.AddWithValue("",sID);
        using (OdbcDataReader rd = cmd.ExecuteReader())
        {
            if (rd.Read()) {
                info.ID = rd["ID"].ToString();
                info.DSN = rd["DSN"].ToString();
                info.NAME = rd["NAME"].ToString();
                info.USR = rd["USR"].ToString();
                info.PASSWD = rd["PASSWD"].ToString();
                info.QUERY = rd["QUERY"].ToString();
            }
        }
        return info;
    }


    public static ERPQueryInfo[] GetAll(OdbcConnection con)
    {
        List<ERPQueryInfo> lstInfos = new List<ERPQueryInfo>();
        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "select * from ERPQUERYS";

        using (OdbcDataReader rd = cmd.ExecuteReader())
        {
            while (rd.Read()) {
                ERPQueryInfo info = new ERPQueryInfo();
                info.ID = rd["ID"].ToString();
                info.DSN = rd["DSN"].ToString();
                info.NAME = rd["NAME"].ToString();
                info.USR = rd["USR"].ToString();
                info.PASSWD = rd["PASSWD"].ToString();
                info.QUERY = rd["QUERY"].ToString();
                lstInfos.Add(info);
            }
        }
        return lstInfos.ToArray();
    }


    /// <summary>
    /// Matches on NAME, not ID, and returns true as soon as the reader yields one row with that
    /// name.
    /// </summary>
    public static bool Exists(string sName, OdbcConnection con)
    {
        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "select * from ERPQUERYS where NAME=?";
        cmd.Parameters.AddWithValue("",sName);

        using (OdbcDataReader rd = cmd.ExecuteReader())
        {
            if (rd.Read()) {
                return true;
            }
        }
        return false;
    }
}

public class ERPQueryInfo : IManageInfo
{
    public string ID { get; set; }
    public string DSN { get; set; }
    public string NAME { get; set; }
    public string USR { get; set; }
    public string PASSWD { get; set; }
    public string QUERY { get; set; }
    public CManageError Error { get; set;}
}


}
