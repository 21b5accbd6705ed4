/*
 * Keeps file passwords in SYS_FILEPWDS as Blowfish ciphertext under a generated ID. FilePasswd's
 * static methods read, add and remove rows, and FilePasswdInfo carries each one. In
 * FilePasswdInfo, PWD holds the stored ciphertext and Encrypted holds the plaintext. Create and
 * Delete open the connection themselves if it is closed, while GetAll expects it to be open
 * already.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Fibu { 
public class FilePasswd
{

    public static FilePasswdInfo[] GetAll(OdbcConnection con)
    {
        List<FilePasswdInfo> infos = new List<FilePasswdInfo>();
        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "select * from SYS_FILEPWDS";
        using (OdbcDataReader rd = cmd.ExecuteReader())
        {
            while(rd.Read())
            {
                FilePasswdInfo info = new FilePasswdInfo();
                // Each row's PWD is decrypted, so Encrypted gets the plaintext and PWD keeps the
                // value as stored.
                Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                string encrypted = bf.Decrypt(rd["PWD"].ToString());
                info.Encrypted = encrypted;
                info.ID = rd["ID"].ToString();
                info.PWD = rd["PWD"].ToString();
                infos.Add(info);
            }
        }
        return infos.ToArray();
    }


    /// <summary>
    /// Returns null, not an info carrying an error, when the insert affects no rows.
    /// </summary>
    public static FilePasswdInfo Create(string sPwd, OdbcConnection con)
    {
        FilePasswdInfo info = new FilePasswdInfo();
        CDbFunctions.OpenDatabaseConnectionIfClosed(con);

        Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
        string sEncryptedPassword = bf.Encrypt(sPwd);
       
        info.ID = Guid.NewGuid().ToString("N").ToUpper();

        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "insert into SYS_FILEPWDS (ID, PWD) values (?,?)";
        cmd.Parameters.AddWithValue("", info.ID);
        cmd.Parameters.AddWithValue("", sEncryptedPassword);
        
        if (cmd.ExecuteNonQuery() > 0)
        {
            info.Encrypted = sPwd;
            info.PWD = sEncryptedPassword; //already encrypted for saving
            return info;
        }
        return null;
    }
    

    public static BoolResult Delete(string sID, OdbcConnection con)
    {
        // res starts as success. Only a zero-row delete or a caught exception adds an Error, and
        // for an exception the message includes ex.ToString(), which adds the exception's type,
        // message and stack trace.
        BoolResult res = new BoolResult(true, null); 

        CDbFunctions.OpenDatabaseConnectionIfClosed(con);
        try
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from SYS_FILEPWDS where ID=?";
            cmd.Parameters.AddWithValue("",sID);

            if (cmd.ExecuteNonQuery() > 0)
            {
                return res;
            }
            else
            {
                res.Error = new CManageError("Fehler beim Löschen des Passwort-Eintrages.");
            }
        }
        catch(Exception ex)
        {
            res.Error = new CManageError("Fehler beim Löschen des Passwort-Eintrages. " + ex.ToString());
        }
        return res;
    }
}

public class FilePasswdInfo
{
    public string ID;
    public string PWD;
    public string Encrypted;
}



}
