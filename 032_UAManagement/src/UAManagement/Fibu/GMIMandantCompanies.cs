/*
 * Reads and writes rows of SYS_GMI_MANDANT_COMPANIES, each identified by MandNr, Kanzlei,
 * BetriebNr, Fibu and Prim_Uid, with one lookup by KontoNr instead of Prim_Uid. The three readers
 * turn each row into a GMIMandantCompanyInfo with the same steps: direct casts for key columns, a
 * ';' split for Tags, and DBNull checks for the optional columns. Create, UpdateKonto and
 * UpdateActivated run their statement and then call GetById, so they return the row as stored.
 * UpdateWorkflow does not read the row back. Failures are mostly returned in the Error field
 * rather than thrown, though GetAll drops them. The overloads that take an info unpack its key and
 * call the parameter versions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu { 
/// <summary>
/// Companies linked to GetMyInvoice, keyed by MandNr, Kanzlei, BetriebNr, Fibu and Prim_Uid.
/// Methods open a closed connection themselves but never close it.
/// </summary>
public class GMIMandantCompanies
{

    /// <summary>
    /// Any failure, including a failed open or a bad cast, is swallowed and yields an empty or
    /// partial array, so an empty result cannot be told apart from an error.
    /// </summary>
    public static GMIMandantCompanyInfo[] GetAll(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
    {
        // Rows are added one at a time, so anything read before an exception is still returned
        // below.
        List<GMIMandantCompanyInfo> lstInfos = new List<GMIMandantCompanyInfo>();

        // Only the Closed state triggers an open, and a failed open is ignored here. The query
        // below then throws on the unopened connection, and the catch further down swallows that
        // too.
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception){}
        }

        try
        {

            OdbcCommand cmd = new OdbcCommand("", con);
            // The markers are bound by position, so the four parameters must be added in the same
            // order as the where clause.
            cmd.CommandText = "select * from SYS_GMI_MANDANT_COMPANIES where MandNr=? and Kanzlei=? and BetriebNr=? and Fibu=?";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFibu);

            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    GMIMandantCompanyInfo info = new GMIMandantCompanyInfo();
                    // These casts unbox the column values, so each must come back as a boxed
                    // Int32. Any other type, or a NULL, throws InvalidCastException. In GetAll
                    // that ends the loop early and returns only the rows read so far.
                    info.nMandNr = (int)rd["MandNr"];
                    info.nKanzlei = (int)rd["Kanzlei"];
                    info.nBetriebNr = (int)rd["BetriebNr"];
                    info.nFibu = (int)rd["Fibu"];
                    info.nPrim_Uid = (int)rd["Prim_Uid"];
                    // ToString on a DBNull gives an empty string, so a NULL Name, Company_type or
                    // Note arrives as "" rather than null.
                    info.Name = rd["Name"].ToString();
                    info.Company_Type = rd["Company_type"].ToString();
                    info.Note = rd["Note"].ToString();
                    // Tags are stored as one ';'-separated string; empty or null gives an empty
                    // array, e.g. "a;b" gives ["a","b"].
                    string sTags = rd["Tags"].ToString();
                    string[] sArrTags = new string[0];
                    if (!string.IsNullOrEmpty(sTags))
                    {
                        // Split keeps empty pieces, so "a;;b" gives three tags with an empty
                        // middle one, and a trailing ';' adds an empty last tag.
                        sArrTags = sTags.Split(';');
                    }
                    info.Tags = sArrTags;

                    // KontoNr, SA and Workflow may be NULL and then keep their defaults 0, 0 and
                    // null; the other columns are cast directly and throw on NULL.
                    if (rd["KontoNr"] != DBNull.Value)
                        info.KontoNr = (long)rd["KontoNr"];

                    if(rd["SA"] != DBNull.Value)
                        info.SA = (int)rd["SA"];

                    if (rd["Workflow"] != DBNull.Value)
                        info.Workflow = rd["Workflow"].ToString();                    
                    
                    // Activated is cast without a DBNull check, so a NULL in this column throws
                    // like the key columns do.
                    info.Activated = (int)rd["Activated"];
                    lstInfos.Add(info);
                }
            }
        }
        catch (Exception){}

        return lstInfos.ToArray();
    }


    /// <summary>
    /// Returns null when no row matches; on failure returns an info whose only content is Error.
    /// </summary>
    public static GMIMandantCompanyInfo GetByKonto(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, long lKonto, OdbcConnection con)
    {
        // Null is the no-match result. Only an error or a found row replaces it.
        GMIMandantCompanyInfo info = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                // A failed open returns at once here, so no query is tried on a closed connection,
                // unlike the other methods.
                con.Open();
            }
            catch (Exception ex)
            {
                info = new GMIMandantCompanyInfo();
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
                return info;
            }
        }

        try
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            // If several rows share the same KontoNr under this key, only the first one the reader
            // returns is used. The order is not fixed because there is no order by.
            cmd.CommandText = "select * from SYS_GMI_MANDANT_COMPANIES where MandNr=? and Kanzlei=? and BetriebNr=? and Fibu=? and KontoNr=?";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFibu);
            // lKonto is a long, so the KontoNr parameter is bound as a 64-bit value, matching the
            // long cast used when it is read.
            cmd.Parameters.AddWithValue("", lKonto);

            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                if (rd.Read())
                {
                    info = new GMIMandantCompanyInfo();
                    info.nMandNr = (int)rd["MandNr"];
                    info.nKanzlei = (int)rd["Kanzlei"];
                    info.nBetriebNr = (int)rd["BetriebNr"];
                    info.nFibu = (int)rd["Fibu"];
                    info.nPrim_Uid = (int)rd["Prim_Uid"];
                    info.Name = rd["Name"].ToString();
                    info.Company_Type = rd["Company_type"].ToString();
                    info.Note = rd["Note"].ToString();
                    string sTags = rd["Tags"].ToString();
                    string[] sArrTags = new string[0];
                    if (!string.IsNullOrEmpty(sTags))
                    {
                        sArrTags = sTags.Split(';');
                    }
                    info.Tags = sArrTags;

                    if (rd["KontoNr"] != DBNull.Value)
                        info.KontoNr = (long)rd["KontoNr"];

                    if (rd["SA"] != DBNull.Value)
                        info.SA = (int)rd["SA"];

                    if(rd["Workflow"] != DBNull.Value)
                        info.Workflow = rd["Workflow"].ToString();

                    info.Activated = (int)rd["Activated"];
                }
            }
        }
        catch (Exception ex)
        {
            info = new GMIMandantCompanyInfo();
            info.Error = new CManageError("Es ist ein Fehler beim Abfragen der GetMyInvoice-Unternehmen aufgetreten. Details: " + ex.ToString());
        }


        return info;
    }

    /// <summary>
    /// A failed open does not return early: the query still runs on the closed connection and its
    /// error then replaces the open error.
    /// </summary>
    public static GMIMandantCompanyInfo GetById(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, int nPrim_Uid, OdbcConnection con)
    {
        // Stays null when nothing matches and no error occurs. Create and the update methods pass
        // this null on to their callers as "no such row".
        GMIMandantCompanyInfo info = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // If the query below still finds a row, the reader replaces this object with a
                // fresh one, and this open error is dropped from the result.
                if (info == null) info = new GMIMandantCompanyInfo();
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
            }
        }

        try
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_GMI_MANDANT_COMPANIES where MandNr=? and Kanzlei=? and BetriebNr=? and Fibu=? and Prim_Uid=?";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFibu);
            cmd.Parameters.AddWithValue("", nPrim_Uid);

            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                if (rd.Read())
                {
                    // A fresh object replaces any earlier error info, so a found row comes back
                    // without an Error.
                    info = new GMIMandantCompanyInfo();                    
                    info.nMandNr = (int)rd["MandNr"];
                    info.nKanzlei = (int)rd["Kanzlei"];
                    info.nBetriebNr = (int)rd["BetriebNr"];
                    info.nFibu = (int)rd["Fibu"];
                    info.nPrim_Uid = (int)rd["Prim_Uid"];
                    info.Name = rd["Name"].ToString();
                    info.Company_Type = rd["Company_type"].ToString();
                    info.Note = rd["Note"].ToString();
                    string sTags = rd["Tags"].ToString();
                    string[] sArrTags = new string[0];
                    if (!string.IsNullOrEmpty(sTags))
                    {
                        sArrTags = sTags.Split(';');
                    }
                    info.Tags = sArrTags;

                    if (rd["KontoNr"] != DBNull.Value)
                        info.KontoNr = (long)rd["KontoNr"];

                    if (rd["SA"] != DBNull.Value)
                        info.SA = (int)rd["SA"];

                    if (rd["Workflow"] != DBNull.Value)
                        info.Workflow = rd["Workflow"].ToString();

                    info.Activated = (int)rd["Activated"];
                }
            }
        }
        catch (Exception ex)
        {
            // If the failure happens partway through the mapping, the fields already filled stay
            // in info next to Error. GetByKonto instead returns only the Error.
            if (info == null) info = new GMIMandantCompanyInfo();
            info.Error = new CManageError("Es ist ein Fehler beim Abfragen der GetMyInvoice-Unternehmen aufgetreten. Details: " + ex.ToString());
        }

        return info;
    }

    /// <summary>
    /// New companies always start with Activated = 0 and without KontoNr, SA or Workflow.
    /// </summary>
    public static GMIMandantCompanyInfo Create(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, int nPrim_Uid, string sName, string sCompany_type, string sNote, string[] sArrTags, OdbcConnection con)
    {
        GMIMandantCompanyInfo info = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // The method carries on after a failed open. The insert then fails, and the catch
                // below overwrites this message with its own.
                if (info == null) info = new GMIMandantCompanyInfo();
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
            }
        }

        // Null or empty tags are stored as an empty string, which the readers turn back into an
        // empty array.
        string strTags = "";
        // An empty array and null are treated alike. A one-element array is stored without any
        // ';', so ["x"] is saved as "x".
        if (sArrTags != null && sArrTags.Length > 0)
        {
            strTags = string.Join(";", sArrTags);
        }

        OdbcCommand cmd = new OdbcCommand("", con);
        // Prim_Uid comes from the caller and is not generated. Ten columns take ten markers, and
        // Activated is fixed to the literal 0 as the last parameter.
        cmd.CommandText = "insert into SYS_GMI_MANDANT_COMPANIES(MandNr, Kanzlei,BetriebNr,Fibu,Prim_Uid, Name, Company_Type, Note, Tags, Activated) values (?, ?, ?,?,?, ?, ?, ?, ?, ?)";
        cmd.Parameters.AddWithValue("", nMandNr);
        cmd.Parameters.AddWithValue("", nKanzlei);
        cmd.Parameters.AddWithValue("", nBetriebNr);
        cmd.Parameters.AddWithValue("", nFibu);
        cmd.Parameters.AddWithValue("", nPrim_Uid);
        cmd.Parameters.AddWithValue("", sName);
        cmd.Parameters.AddWithValue("", sCompany_type);
        cmd.Parameters.AddWithValue("", sNote);
        cmd.Parameters.AddWithValue("", strTags);
        cmd.Parameters.AddWithValue("", 0);

        try
        {
            // The affected row count is not checked. Whether the insert took effect shows only in
            // the read-back, which returns null if no row exists under the key.
            cmd.ExecuteNonQuery();
            // The result comes from reading the row back, so it reflects what the database stored;
            // a failed read-back is reported in its Error.
            info = GetById(nMandNr, nKanzlei, nBetriebNr, nFibu, nPrim_Uid, con);
        }
        catch (Exception ex)
        {
            // Reuses the open-error info if there is one, so a later insert error replaces that
            // message instead of adding to it.
            if (info == null) info = new GMIMandantCompanyInfo();
            info.Error = new CManageError("Es ist ein Fehler beim Hinzufügen eines GetMyInvoice-Unternehmens aufgetreten. Details: " + ex.ToString());
        }

        return info;
    }

    /// <summary>
    /// The row is re-read after the update; if no row matches the key, null is returned without an
    /// error.
    /// </summary>
    public static GMIMandantCompanyInfo UpdateKonto(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, int nPrim_Uid, long nKonto, int nSA, OdbcConnection con)
    {
        GMIMandantCompanyInfo info = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // This open-error info is reassigned when GetById returns, so the caller sees the
                // read-back result or the update error instead.
                if (info == null) info = new GMIMandantCompanyInfo();
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
            }
        }

        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "update SYS_GMI_MANDANT_COMPANIES set KontoNr=?, SA=? where MandNr=? and Kanzlei=? and BetriebNr=? and Fibu=? and Prim_Uid=?";
        // The new KontoNr and SA come first, and the five key values follow in where-clause order.
        cmd.Parameters.AddWithValue("", nKonto);
        cmd.Parameters.AddWithValue("", nSA);
        cmd.Parameters.AddWithValue("", nMandNr);
        cmd.Parameters.AddWithValue("", nKanzlei);
        cmd.Parameters.AddWithValue("", nBetriebNr);
        cmd.Parameters.AddWithValue("", nFibu);
        cmd.Parameters.AddWithValue("", nPrim_Uid);

        try
        {
            // As in Create, the affected row count is ignored, and a missing row is only visible
            // as a null from GetById.
            cmd.ExecuteNonQuery();
            info = GetById(nMandNr, nKanzlei, nBetriebNr, nFibu, nPrim_Uid, con);
        }
        catch (Exception ex)
        {
            if (info == null) info = new GMIMandantCompanyInfo();
            info.Error = new CManageError("Es ist ein Fehler beim Aktualisieren eines GetMyInvoice-Unternehmens aufgetreten. Details: " + ex.ToString());
        }

        return info;
    }



    /// <summary>
    /// Unlike the other updates this does not re-read the row: on success it returns null, and only
    /// a failure yields an info carrying Error.
    /// </summary>
    public static GMIMandantCompanyInfo UpdateWorkflow(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, int nPrim_Uid, string sWorkflow, OdbcConnection con)
    {
        GMIMandantCompanyInfo info = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                if (info == null) info = new GMIMandantCompanyInfo();
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
            }
        }

        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "update SYS_GMI_MANDANT_COMPANIES set Workflow=? where MandNr=? and Kanzlei=? and BetriebNr=? and Fibu=? and Prim_Uid=?";
        // The Workflow value is bound first, then the key in where-clause order.
        cmd.Parameters.AddWithValue("", sWorkflow);
        cmd.Parameters.AddWithValue("", nMandNr);
        cmd.Parameters.AddWithValue("", nKanzlei);
        cmd.Parameters.AddWithValue("", nBetriebNr);
        cmd.Parameters.AddWithValue("", nFibu);
        cmd.Parameters.AddWithValue("", nPrim_Uid);

        try
        {
            // Success leaves info as it was. That is null after a normal open, or the open-error
            // info if the open failed but the update somehow did not throw.
            cmd.ExecuteNonQuery();            
        }
        catch (Exception ex)
        {
            if (info == null) info = new GMIMandantCompanyInfo();
            info.Error = new CManageError("Es ist ein Fehler beim Aktualisieren eines GetMyInvoice-Unternehmens aufgetreten. Details: " + ex.ToString());
        }

        return info;
    }



    /// <summary>
    /// An open error set on info here is lost, because the result of the inner UpdateKonto is
    /// returned instead of info.
    /// </summary>
    public static GMIMandantCompanyInfo UpdateKonto(GMIMandantCompanyInfo info, OdbcConnection con)
    {
        // info must not be null, because its fields are dereferenced both here and below.
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // This sets Error on the caller's object, which stays changed even though a
                // different object is returned.
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
            }
        }

        // KontoNr and SA are written straight from info. An info read from a row where both were
        // NULL carries 0 and 0, and passing it back stores 0 rather than NULL.
        return UpdateKonto(info.nMandNr, info.nKanzlei, info.nBetriebNr, info.nFibu, info.nPrim_Uid, info.KontoNr, info.SA, con);
    }

    public static GMIMandantCompanyInfo UpdateWorkflow(GMIMandantCompanyInfo info, OdbcConnection con)
    {
        // curInfo is used only to check for a read error. Its fields are never compared with or
        // copied into info.
        GMIMandantCompanyInfo curInfo = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // As in the UpdateKonto overload, this writes into the caller's object, which is
                // not the one returned.
                info.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
             }
        }

        // This lookup only copies a read error into info; that info is not what gets returned, so
        // the caller receives the inner UpdateWorkflow result.
        curInfo = GetById(info.nMandNr, info.nKanzlei, info.nBetriebNr, info.nFibu, info.nPrim_Uid, con);
        if (curInfo != null && curInfo.Error != null)
        {
            info.Error = curInfo.Error;
        }

        // The Workflow taken from info is written as it stands, including a null left by a row
        // whose Workflow was NULL.
        return UpdateWorkflow(info.nMandNr, info.nKanzlei, info.nBetriebNr, info.nFibu, info.nPrim_Uid, info.Workflow, con);
    }

    /// <summary>
    /// Only Activated is written; the result is the row read back afterwards, or null if the key
    /// matches no row.
    /// </summary>
    public static GMIMandantCompanyInfo UpdateActivated(GMIMandantCompanyInfo info, OdbcConnection con)
    {
        // A separate result object is used, so the Error fields of the caller's info are never
        // touched here.
        GMIMandantCompanyInfo nInfo = null;
        if (con.State == ConnectionState.Closed)
        {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                if (nInfo == null) nInfo = new GMIMandantCompanyInfo();
                nInfo.Error = new CManageError("Es ist ein Fehler beim Öffnen der Datenbank aufgetreten. Details: " + ex.ToString());
            }
        }

        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = "update SYS_GMI_MANDANT_COMPANIES set Activated=? where MandNr=? and Kanzlei=? and BetriebNr=? and Fibu=? and Prim_Uid=?";
        // Only info.Activated and the five key fields are read. Name, Tags, KontoNr and the other
        // fields of the caller's info have no effect.
        cmd.Parameters.AddWithValue("", info.Activated);
        cmd.Parameters.AddWithValue("", info.nMandNr);
        cmd.Parameters.AddWithValue("", info.nKanzlei);
        cmd.Parameters.AddWithValue("", info.nBetriebNr);
        cmd.Parameters.AddWithValue("", info.nFibu);
        cmd.Parameters.AddWithValue("", info.nPrim_Uid);

        try
        {
            cmd.ExecuteNonQuery();
            // On success the returned object is freshly read, so it can differ from the caller's
            // info in every column except the key and Activated.
            nInfo = GetById(info.nMandNr, info.nKanzlei, info.nBetriebNr, info.nFibu, info.nPrim_Uid, con);
        }
        catch (Exception ex)
        {
            if (nInfo == null) nInfo = new GMIMandantCompanyInfo();
            nInfo.Error = new CManageError("Es ist ein Fehler beim Aktualisieren eines GetMyInvoice-Unternehmens aufgetreten. Details: " + ex.ToString());
        }

        return nInfo;
    }

}

/// <summary>
/// Fields mirror the table columns one to one. MandNr, Kanzlei, BetriebNr, Fibu and Prim_Uid
/// together identify a row in every update and GetById.
/// </summary>
public class GMIMandantCompanyInfo: IManageInfo
{
    public int nMandNr { get; set; }
    public int nKanzlei { get; set; }
    public int nBetriebNr { get; set; }
    public int nFibu { get; set; }
    public int nPrim_Uid { get; set;}
    public string Name { get; set; }
    public string Company_Type { get; set; }
    public string Note { get; set; }
    /// <summary>
    /// The readers always set a non-null array here, possibly empty. Create also accepts a null tag
    /// array.
    /// </summary>
    public string[] Tags { get; set;}
    /// <summary>
    /// KontoNr is long while the other numbers are int. When a column is NULL, KontoNr and SA read
    /// as 0 and Workflow as null, so 0 here can mean either a stored 0 or no value.
    /// </summary>
    public long KontoNr { get; set; }
    public int SA { get; set; }
    public string Workflow { get; set; }
    public int Activated { get; set; }
    public CManageError Error { get; set; }
}


}
