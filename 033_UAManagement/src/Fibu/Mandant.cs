/*
 * Reads, inserts, updates and deletes rows of the MANDANTEN table over an ODBC connection, mapping
 * each row either to a full MandantInfo or to a lighter MandatBasisInfo, and also creates a
 * Mandant's archive folders and sets group rights on them. Lookups by key go through
 * GetByWhereCondition, which maps each row with GetMandInfoFromReader; GetById takes the first
 * match, and both Create and Update call GetById first to choose between doing nothing, writing
 * only the changed columns, or writing every column of a new row. Failures are mostly not thrown
 * to callers: they come back as a CManageError in an Error property, as a returned CManageError,
 * or as an enum value. Several methods open the connection when it is not open yet, none of them
 * close it, and the caller keeps ownership of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Data;
using UAManagement.Helpers;
using UAManagement.FENSAREX;


namespace UAManagement.Fibu
{
  /// <summary>
  /// Holds no state of its own: every member is static, and each method works only on the
  /// connection and values passed in.
  /// </summary>
  public class Mandant
  {
   #region Erzeugt einen neuen Mandanten-Datensatz
    /// <summary>
    /// Erzeugt einen neuen Mandanten-Datensatz
    /// </summary>
    /// <param name="iMandNr"></param>
    /// <param name="iKanzleiNr"></param>
    /// <param name="iFIBU"></param>
    /// <param name="con"></param>
    /// <returns>den vorhandenen bzw. neu erzeugten Mandanten</returns>
   static public MandantInfo Create(int iMandNr, int iKanzleiNr, int iFIBU,OdbcConnection con)
    {
      // If anything in the try block throws, the empty catch below discards the exception and the
      // method returns whatever result holds at that moment, which can be null or a partly filled
      // MandantInfo.
      MandantInfo result = null;
      try
        {
        //erst mal prüfen ob der Mandant schon in der Datenbank existiert
        result = GetById(iMandNr, iKanzleiNr, iFIBU, con);
        // GetById returns null only when the query succeeded and found no row. A failed query
        // comes back as a non-null MandantInfo with Error set, and it is returned here unchanged,
        // so callers must check Error before trusting the fields.
        if (result != null)
            return result;//Mandant existiert schon! mache nix und beende die Methode.

        // Only the three key fields are set. Every other field keeps MandantInfo's default value,
        // and Update writes those defaults as the column values of the new row.
        result = new MandantInfo();
        result.MANDANTENNR = iMandNr;
        result.KANZLEI = iKanzleiNr;
        result.FIBU = iFIBU;


        // Update queries the key again, finds no row and takes its insert branch. Its bool result
        // is ignored here, so a failed write shows only through result.Error.
        Update(ref result, con);

        }
      catch (Exception)
      { 
      
          }
      // Returns one of three things: the existing row, the newly built object (with Error set if
      // the write failed), or null if an exception occurred before the object was created.
      return result;
      }
    #endregion

    #region Aktualisiert die Mandantendaten in der Datenbank
    /// <summary>
    /// Aktualisiert die Mandantendaten in der Datenbank
    /// </summary>
    /// <param name="mandantInfo"></param>
    /// <param name="con"></param>
    /// <returns></returns>
    static public bool Update(ref MandantInfo mandantInfo, OdbcConnection con)
        {
        // Everything, including the lookup, runs inside one try block, so any failure ends as an
        // Error on the caller's object and a return value of false instead of an exception.
        try
            {
            // A null oldMand means no row exists for this key, which selects the insert branch
            // below. A non-null oldMand without Error is the stored state that each field is
            // compared against.
            MandantInfo oldMand = GetById(mandantInfo.MANDANTENNR, mandantInfo.KANZLEI, mandantInfo.FIBU, con);

            // A lookup that failed returns an object carrying only Error. Without this check, its
            // default fields would be compared as if they were stored data, and almost every
            // column would be rewritten.
            if (oldMand != null && oldMand.Error != null)
                throw new Exception("Bei der Methode Mandant.GetById ist ein Fehler aufgetreten.");



            //Jetzt prüfen, ob die Update-Dateninhalte neue bzw. von den alten Daten abweichenden Werten haben
            List<CDbFunctions.SQL_PARA> updWhereArgs = new List<CDbFunctions.SQL_PARA>();
            //Primary-Key-Felder: MANDANTENNR, KANZLEI, FIBU
            updWhereArgs.Add(new CDbFunctions.SQL_PARA("MANDANTENNR", mandantInfo.MANDANTENNR));
            // The three key parameters serve both as the where arguments for InsertOrUpdateTable
            // and as the first three entries of the value list.
            updWhereArgs.Add(new CDbFunctions.SQL_PARA("KANZLEI", mandantInfo.KANZLEI));
            updWhereArgs.Add(new CDbFunctions.SQL_PARA("FIBU", mandantInfo.FIBU));


            // The value list starts as a copy of the three key parameters. Its count minus
            // updWhereArgs.Count is therefore the number of changed columns, and the check before
            // the write relies on that difference.
            List<CDbFunctions.SQL_PARA> updArgsList = new List<CDbFunctions.SQL_PARA>(updWhereArgs.ToArray());
            if (oldMand != null)
                {
                #region Vorhandenen Datensatz in der Datenbank updaten
                // Only columns whose new value differs from the stored one are added, so unchanged
                // columns are never sent. Comparison uses the field type's != operator: strings
                // compare by content, and numbers compare by value.
                if (oldMand.SKTOLEN != mandantInfo.SKTOLEN)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("SKTOLEN", mandantInfo.SKTOLEN));

                if (oldMand.BESCHR != mandantInfo.BESCHR)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("BESCHR", mandantInfo.BESCHR));

                if (oldMand.ASSFRM != mandantInfo.ASSFRM)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("ASSFRM", mandantInfo.ASSFRM));

                if (oldMand.WIRT_JAHR != mandantInfo.WIRT_JAHR)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("WIRT_JAHR", mandantInfo.WIRT_JAHR));

                if (oldMand.BUCHUNGSMONAT != mandantInfo.BUCHUNGSMONAT)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("BUCHUNGSMONAT", mandantInfo.BUCHUNGSMONAT));

                // DSN and PWD follow the same rule as every other column: they are written only
                // when the new value differs from what GetById read back.
                if (oldMand.DSN != mandantInfo.DSN)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DSN", mandantInfo.DSN));

                if (oldMand.PWD != mandantInfo.PWD)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("PWD", mandantInfo.PWD));

                if (oldMand.PLZ != mandantInfo.PLZ)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("PLZ", mandantInfo.PLZ));

                if (oldMand.STEUERNR != mandantInfo.STEUERNR)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("STEUERNR", mandantInfo.STEUERNR));

                if (oldMand.USTID != mandantInfo.USTID)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("USTID", mandantInfo.USTID));

                if (oldMand.BANKKONTO != mandantInfo.BANKKONTO)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("BANKKONTO", mandantInfo.BANKKONTO));

                if (oldMand.BANKKONTO2 != mandantInfo.BANKKONTO2)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", mandantInfo.BANKKONTO2));

                if (oldMand.BLZ != mandantInfo.BLZ)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("BLZ", mandantInfo.BLZ));

                if (oldMand.BLZ2 != mandantInfo.BLZ2)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("BLZ2", mandantInfo.BLZ2));

                if (oldMand.IBAN != mandantInfo.IBAN)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("IBAN", mandantInfo.IBAN));

                if (oldMand.IBAN2 != mandantInfo.IBAN2)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("IBAN2", mandantInfo.IBAN2));


                // String columns that are NULL in the database were read back as empty strings.
                // Setting such a field to null therefore counts as a difference and causes the
                // column to be written.
                if (oldMand.FIRMENBEZ != mandantInfo.FIRMENBEZ)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", mandantInfo.FIRMENBEZ));

                if (oldMand.STRASSE != mandantInfo.STRASSE)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("STRASSE", mandantInfo.STRASSE));

                if (oldMand.ORT != mandantInfo.ORT)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("ORT", mandantInfo.ORT));

                if (oldMand.LAND != mandantInfo.LAND)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("LAND", mandantInfo.LAND));

                if (oldMand.TEL1 != mandantInfo.TEL1)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("TEL1", mandantInfo.TEL1));

                if (oldMand.TEL2 != mandantInfo.TEL2)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("TEL2", mandantInfo.TEL2));

                if (oldMand.FAX != mandantInfo.FAX)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("FAX", mandantInfo.FAX));


                if (oldMand.EMAIL != mandantInfo.EMAIL)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("EMAIL", mandantInfo.EMAIL));


                if (oldMand.WEB != mandantInfo.WEB)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("WEB", mandantInfo.WEB));

                if (oldMand.POSTFACH != mandantInfo.POSTFACH)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("POSTFACH", mandantInfo.POSTFACH));


                // Numeric columns that are NULL or non-numeric were read back as 0. Setting such a
                // field to 0 is therefore not a change, and the column stays NULL in the database.
                if (oldMand.DEBIVON != mandantInfo.DEBIVON)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DEBIVON", mandantInfo.DEBIVON));

                if (oldMand.DEBIBIS != mandantInfo.DEBIBIS)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DEBIBIS", mandantInfo.DEBIBIS));

                if (oldMand.KREDIVON != mandantInfo.KREDIVON)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("KREDIVON", mandantInfo.KREDIVON));

                if (oldMand.KREDIBIS != mandantInfo.KREDIBIS)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("KREDIBIS", mandantInfo.KREDIBIS));

                if (oldMand.FTPPASSWD != mandantInfo.FTPPASSWD)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("FTPPASSWD", mandantInfo.FTPPASSWD));

                if (oldMand.FTPSERV != mandantInfo.FTPSERV)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("FTPSERV", mandantInfo.FTPSERV));

                if (oldMand.FTPUSER != mandantInfo.FTPUSER)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("FTPUSER", mandantInfo.FTPUSER));

                // JOBSRV_ALLOWED and the DMS_* flags below are integers and use the same 0
                // fallback when read, so the comparison treats a NULL column the same as 0.
                if (oldMand.JOBSRV_ALLOWED != mandantInfo.JOBSRV_ALLOWED)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("JOBSRV_ALLOWED", mandantInfo.JOBSRV_ALLOWED));




                if (oldMand.DMS_OVERWRITEGLOBAL_ALLOWED != mandantInfo.DMS_OVERWRITEGLOBAL_ALLOWED)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_OVERWRITEGLOBAL_ALLOWED", mandantInfo.DMS_OVERWRITEGLOBAL_ALLOWED));

                if (oldMand.DMS_EXPORT_ALLOWED != mandantInfo.DMS_EXPORT_ALLOWED)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_EXPORT_ALLOWED", mandantInfo.DMS_EXPORT_ALLOWED));

                if (oldMand.DMS_EXPORT_FOLDER != mandantInfo.DMS_EXPORT_FOLDER)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_EXPORT_FOLDER", mandantInfo.DMS_EXPORT_FOLDER));

                if (oldMand.DMS_EXPORT_OUTFILEFORMAT != mandantInfo.DMS_EXPORT_OUTFILEFORMAT)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_EXPORT_OUTFILEFORMAT", mandantInfo.DMS_EXPORT_OUTFILEFORMAT));

                if (oldMand.DMS_POSTEXECUTING_ALLOW != mandantInfo.DMS_POSTEXECUTING_ALLOW)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_POSTEXECUTING_ALLOW", mandantInfo.DMS_POSTEXECUTING_ALLOW));

                // This is the last compared column. Any column not named in this list, such as the
                // deletion-history fields mentioned below, is never sent on an update.
                if (oldMand.DMS_POSTEXECUTINGAPP_PATH != mandantInfo.DMS_POSTEXECUTINGAPP_PATH)
                    updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_POSTEXECUTINGAPP_PATH", mandantInfo.DMS_POSTEXECUTINGAPP_PATH));



                //Löschhistorie (Optionale) Felder werden hier jetzt nicht geupdatet!
                #endregion
                }
            else
                {
                #region Neuen Datensatz vorbereiten

                // Insert branch: every column is added without comparison, so the new row receives
                // each value from mandantInfo, including defaults the caller never set.
                updArgsList.Add(new CDbFunctions.SQL_PARA("SKTOLEN", mandantInfo.SKTOLEN));

                updArgsList.Add(new CDbFunctions.SQL_PARA("BESCHR", mandantInfo.BESCHR));

                updArgsList.Add(new CDbFunctions.SQL_PARA("ASSFRM", mandantInfo.ASSFRM));

                updArgsList.Add(new CDbFunctions.SQL_PARA("WIRT_JAHR", mandantInfo.WIRT_JAHR));

                updArgsList.Add(new CDbFunctions.SQL_PARA("BUCHUNGSMONAT", mandantInfo.BUCHUNGSMONAT));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DSN", mandantInfo.DSN));

                updArgsList.Add(new CDbFunctions.SQL_PARA("PWD", mandantInfo.PWD));

                updArgsList.Add(new CDbFunctions.SQL_PARA("PLZ", mandantInfo.PLZ));

                updArgsList.Add(new CDbFunctions.SQL_PARA("STEUERNR", mandantInfo.STEUERNR));

                updArgsList.Add(new CDbFunctions.SQL_PARA("USTID", mandantInfo.USTID));

                updArgsList.Add(new CDbFunctions.SQL_PARA("BANKKONTO", mandantInfo.BANKKONTO));

                updArgsList.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", mandantInfo.BANKKONTO2));

                updArgsList.Add(new CDbFunctions.SQL_PARA("BLZ", mandantInfo.BLZ));

                updArgsList.Add(new CDbFunctions.SQL_PARA("BLZ2", mandantInfo.BLZ2));

                updArgsList.Add(new CDbFunctions.SQL_PARA("IBAN", mandantInfo.IBAN));

                updArgsList.Add(new CDbFunctions.SQL_PARA("IBAN2", mandantInfo.IBAN2));


                updArgsList.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", mandantInfo.FIRMENBEZ));

                updArgsList.Add(new CDbFunctions.SQL_PARA("STRASSE", mandantInfo.STRASSE));

                updArgsList.Add(new CDbFunctions.SQL_PARA("ORT", mandantInfo.ORT));

                updArgsList.Add(new CDbFunctions.SQL_PARA("LAND", mandantInfo.LAND));

                updArgsList.Add(new CDbFunctions.SQL_PARA("TEL1", mandantInfo.TEL1));

                updArgsList.Add(new CDbFunctions.SQL_PARA("TEL2", mandantInfo.TEL2));

                updArgsList.Add(new CDbFunctions.SQL_PARA("FAX", mandantInfo.FAX));


                updArgsList.Add(new CDbFunctions.SQL_PARA("EMAIL", mandantInfo.EMAIL));


                updArgsList.Add(new CDbFunctions.SQL_PARA("WEB", mandantInfo.WEB));

                updArgsList.Add(new CDbFunctions.SQL_PARA("POSTFACH", mandantInfo.POSTFACH));


                updArgsList.Add(new CDbFunctions.SQL_PARA("DEBIVON", mandantInfo.DEBIVON));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DEBIBIS", mandantInfo.DEBIBIS));

                updArgsList.Add(new CDbFunctions.SQL_PARA("KREDIVON", mandantInfo.KREDIVON));

                updArgsList.Add(new CDbFunctions.SQL_PARA("KREDIBIS", mandantInfo.KREDIBIS));

                updArgsList.Add(new CDbFunctions.SQL_PARA("FTPPASSWD", mandantInfo.FTPPASSWD));

                updArgsList.Add(new CDbFunctions.SQL_PARA("FTPSERV", mandantInfo.FTPSERV));

                updArgsList.Add(new CDbFunctions.SQL_PARA("FTPUSER", mandantInfo.FTPUSER));

                updArgsList.Add(new CDbFunctions.SQL_PARA("JOBSRV_ALLOWED", mandantInfo.JOBSRV_ALLOWED));




                updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_OVERWRITEGLOBAL_ALLOWED", mandantInfo.DMS_OVERWRITEGLOBAL_ALLOWED));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_EXPORT_ALLOWED", mandantInfo.DMS_EXPORT_ALLOWED));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_EXPORT_FOLDER", mandantInfo.DMS_EXPORT_FOLDER));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_EXPORT_OUTFILEFORMAT", mandantInfo.DMS_EXPORT_OUTFILEFORMAT));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_POSTEXECUTING_ALLOW", mandantInfo.DMS_POSTEXECUTING_ALLOW));

                updArgsList.Add(new CDbFunctions.SQL_PARA("DMS_POSTEXECUTINGAPP_PATH", mandantInfo.DMS_POSTEXECUTINGAPP_PATH));



                //Löschhistorie (Optionale) Felder werden hier jetzt nicht geupdatet! Stellen sie auf NULL in der Datenbank
                #endregion
                }
            // Worked example: if only ORT changed, updArgsList holds the 3 key parameters plus
            // ORT, so 4 > 3 and the write runs. If nothing changed, it holds 3, and 3 <= 3 returns
            // true without touching the database. For a new row oldMand is null, so the write
            // always runs.
            if (oldMand != null && updArgsList.Count <= updWhereArgs.Count)
                {
                return true; //Keine Datenbankupdate notwendig
                }

            //Jetzt die Daten in die Datenbank schreiben
            bool bRes = CDbFunctions.InsertOrUpdateTable("MANDANTEN", updWhereArgs.ToArray(), updArgsList.ToArray(), con);
            // A false result from InsertOrUpdateTable is turned into an exception, so it ends in
            // the same catch as every other failure and sets Error the same way.
            if (!bRes)
                throw new Exception("Fehler beim Ausführen einer Datenbankoperation!");
            }
        catch (Exception exc)
            {
            // The error goes onto the caller's object, with the exception message on a new line
            // after the general text. The method then returns false.
            mandantInfo.Error = new CManageError("Fehler bei der Aktualisierung der Mandantendaten.\n" + exc.Message);
            return false;
            }
        return true;
        }
    #endregion

    #region Liefert die Mandanten-Daten anhand der eindeutigen Schlüssel zurück
    /// <summary>
    /// Liefert die Mandanten-Daten anhand der eindeutigen Schlüssel zurück
    /// </summary>
    /// <param name="iMandantenNr"></param>
    /// <param name="iKanzlei"></param>
    /// <param name="iFibu"></param>
    /// <param name="con"></param>
    static public MandantInfo GetById(int iMandantenNr, int iKanzlei, int iFibu, OdbcConnection con)
      {
      // The three integers are formatted straight into the clause. For example, 1001, 0 and 2 give
      // "MANDANTENNR = 1001 AND KANZLEI=0 AND FIBU=2".
      string sqlWhere = string.Format("MANDANTENNR = {0} AND KANZLEI={1} AND FIBU={2}", iMandantenNr, iKanzlei, iFibu);

      MandantInfos result = GetByWhereCondition(sqlWhere, con);
      if (result.Error == null)
        {
        // A successful query with no rows is reported as null rather than as an empty object,
        // which lets Create and Update tell "not found" apart from "failed".
        if (result.Mandanten == null || result.Mandanten.Length == 0)
          return null; //Kein Error, aber auch kein Mandant

        // The three columns together form the key, so the first row in reader order is taken as
        // the Mandant.
        return result.Mandanten[0];//Normalfall, Mand gefunden
        }

      // On failure, the returned object has Error set and every other field at its default. It is
      // non-null, so callers cannot use a null check alone to detect success.
      return new MandantInfo() { Error = result.Error };//Rückgabe vom Fehler
      } 
    #endregion

    #region Liefert die Daten zu einer Mandantenliste zurück
    /// <summary>
    /// Liefert die Daten zu einer Mandantenliste zurück
    /// </summary>
    /// <param name="sSQLWhereClausel"></param>
    /// <param name="con"></param>
    /// <returns></returns>
    static MandantInfos GetByWhereCondition(string sSQLWhereClausel, OdbcConnection con)
      {
      // retValue has neither Mandanten nor Error set at this point. Each of the return paths below
      // fills in exactly one of them, except the null connection case.
      MandantInfos retValue = new MandantInfos();
    
      // With no connection, the caller gets null rather than a MandantInfos carrying an Error.
      if (con == null)
          {
          // Die Verbindung zur Datenbank ist nicht angegeben!
          return null;
          }

      // The where clause is inserted into the SQL text exactly as given. Its two callers, GetById
      // and GetAll, build it only from integer values.
      string sqlText = string.Format("select * from MANDANTEN where {0}", sSQLWhereClausel);
      // Befehl erzeugen
      OdbcCommand cmd = new OdbcCommand(sqlText, con);
      // The connection is opened here if needed and stays open afterwards. Closing it is left to
      // the owner of con.
      try
          {
          //Verbindung öffnen falls sie noch nicht geöffnet wurde
          if (con.State != ConnectionState.Open)
              con.Open();

          // Rows are first collected in a list and converted to an array only after the whole
          // result has been read.
          List<MandantInfo> mands = new List<MandantInfo>();

          // The using block disposes the reader after the loop, and also when a row fails to map
          // and throws.
          using (OdbcDataReader dr = cmd.ExecuteReader())
          while (dr.Read())
              {
              // GetMandInfoFromReader ignores its first argument and always creates a new object,
              // so passing null here has no effect.
              MandantInfo mand = GetMandInfoFromReader(null, dr);

              //Struct-Array um das Struct erweitern 
              mands.Add(mand);
              }
          // Mandanten is assigned only when every row mapped successfully. If there were no rows
          // it is an empty array; after an exception it keeps its default, and Error is set
          // instead.
          retValue.Mandanten = mands.ToArray();
         
          }
      catch (Exception exc)
          {
          // The error text ends with the exception message, so callers can display it directly.
          retValue.Error = new CManageError(string.Format("Fehler beim Abfragen der Mandantendaten!\nFehlerbeschreibung:\n{0}", exc.Message));
          }
      return retValue;
      }
    #endregion

    #region Alle Mandanten der Fibu liefern
    /// <summary>
    /// Alle Mandanten der Fibu liefern
    /// </summary>
    /// <param name="iFibu"></param>
    /// <param name="con"></param>
    /// <returns></returns>
    static public MandantInfos GetAll(int iFibu, OdbcConnection con)
      {
      // Returns every row of one Fibu for every KANZLEI value, whereas GetAllBasisInfos returns
      // only rows with KANZLEI = 0.
      string sqlWhere = string.Format("FIBU={0}", iFibu);
      return GetByWhereCondition(sqlWhere, con);
      } 
    #endregion

    #region Liefert eine Liste mit Mandantendaten liefert für ein Fibu-System
    /// <summary>
    /// Liefert eine Liste mit Mandantendaten liefert für ein Fibu-System
    /// </summary>
    /// <param name="iFibu"></param>
    /// <param name="con"></param>
    /// <returns></returns>
    static public MandatBasisInfos GetAllBasisInfos(int iFibu, OdbcConnection con)
        {
        // Both Error and Result can be set in the returned object: rows read before a failure are
        // still returned alongside the error.
        MandatBasisInfos retValue = new MandatBasisInfos();

        List<MandatBasisInfo> mandList = new List<MandatBasisInfo>(); 

        // Unlike the other queries in this class, this one does not open the connection. A closed
        // connection makes ExecuteReader throw, which sets Error and leaves Result empty.
        OdbcCommand cmd = new OdbcCommand("", con);
        //Alle Mandanten die für die entsprechende Fibu in der DB existieren
        cmd.CommandText = "select * from MANDANTEN where FIBU=? and KANZLEI = 0" ;
        // ODBC binds "?" markers by position in the order the parameters are added and ignores the
        // parameter names, which is why the names are left empty.
        cmd.Parameters.AddWithValue("", iFibu);
        OdbcDataReader dr = null;
        try
          {
          dr = cmd.ExecuteReader();
          while (dr.Read())
              {
              MandatBasisInfo mandBasInfo = new MandatBasisInfo();
              // The key columns go through int.Parse, so a NULL or non-numeric value throws and
              // ends the loop in the catch, keeping only the rows already added.
              mandBasInfo.MANDANTENNR = int.Parse(dr["MANDANTENNR"].ToString());
              mandBasInfo.KANZLEI = int.Parse(dr["KANZLEI"].ToString());
              mandBasInfo.FIBU = int.Parse(dr["FIBU"].ToString());

              mandBasInfo.BESCHR = dr["BESCHR"].ToString();
              int iPLZ;
              // PLZ is stored as an int. A NULL or non-numeric value becomes 0, and "01234"
              // becomes 1234, so leading zeros are not kept.
              if (!int.TryParse(dr["PLZ"].ToString(), out iPLZ))
                  {
                  iPLZ = 0;
                  }

              mandBasInfo.PLZ = iPLZ;
              mandBasInfo.ORT = dr["ORT"].ToString();
              mandBasInfo.STRASSE = dr["STRASSE"].ToString();
             
              mandList.Add(mandBasInfo);
              }
          }
        catch (Exception)
          {
          retValue.Error = new CManageError("Fehler beim ermitteln der MandantBasisInfos");
          }
        finally
          {
          // The reader is closed here whether the loop finished normally or ended in the catch.
          if (dr != null && !dr.IsClosed)
            dr.Close();
          }


        // Result is always set, possibly to an empty array or to a partial list when Error is also
        // set.
        retValue.Result = mandList.ToArray();
        return retValue;
        }
    #endregion

    #region Löscht einen Mandanten-Datensatz in der Datenbankr
    /// <summary>
    /// Löscht Mandanten-Daten in der Datenbank
    /// </summary>
    /// <param name="iMandNr"></param>
    /// <param name="iKanzlei"></param>
    /// <param name="iFibu"></param>
    /// <param name="con"></param>
    /// <returns></returns>
    static public CManageError Delete(int iMandNr, int iKanzlei, int iFibu, OdbcConnection con)
      {
      // A null return value means the delete ran without an exception.
      CManageError retValue = null;

      if (con == null)
        {
        return new CManageError("Der Parameter 'con' ist null.");
        }

      try
        {
        // The markers are bound in the order MANDANTENNR, KANZLEI, FIBU, which must match the
        // order of the three AddWithValue calls below.
        string sqlDel = "delete from MANDANTEN where MANDANTENNR = ? and KANZLEI = ? and FIBU = ?";
        //Verbindung öffnen falls sie noch nicht geöffnet wurde
        if (con.State != ConnectionState.Open)
            con.Open();
        OdbcCommand cmdGet = new OdbcCommand(sqlDel, con);
        cmdGet.Parameters.AddWithValue("", iMandNr);
        cmdGet.Parameters.AddWithValue("", iKanzlei);
        cmdGet.Parameters.AddWithValue("", iFibu);

        // The number of affected rows is not checked, so deleting a key that has no row also
        // returns null.
        cmdGet.ExecuteNonQuery();
        }
      catch (Exception exc)
        {
        // Any exception, whether from opening the connection or from the command, is returned as a
        // CManageError instead of being thrown.
        retValue = new CManageError("Fehler beim Löschen des Mandanten.\nFehlerbeschreibung:" + exc.Message);
        }
      return retValue;
      } 
    #endregion

    #region alle mandantInfos denen der Fibu-User zugeordnet ist und holt die mandantinfos
    /// <summary>
    /// Liefert ids der mandanten des gegebenen fibu-users
    /// </summary>
    /// <param name="sUserKuerzel"></param>
    /// <param name="iFibu"></param>
    /// <param name="con"></param>
    /// <returns></returns>
    static public MandatBasisInfos GetByFibuUser(string sUserKuerzel, int iFibu, OdbcConnection con)
        {
        // errMsg is the shared prefix for both error texts this method can produce.
        MandatBasisInfos retValue = new MandatBasisInfos();
        string errMsg = "Das Objekt MandatBasisInfos konnte nicht erzeugt werden.";
        if (con == null)
            {
            retValue.Error = new CManageError(string.Format("{0} Der Parameter con ist null.",errMsg));
            return retValue;
            }
        // A null or empty user short name returns an empty result with no Error, before any query
        // runs.
        if (string.IsNullOrEmpty(sUserKuerzel))
            {
            return retValue;
            }

        //------------------------------------ 
        string sqlText = @"
SELECT MANDANTENNR, m.KANZLEI, m.FIBU, BESCHR     
  FROM MANDANTEN m 
  inner join MANDANTENRECHTE mr on (mr.FIBU =m.FIBU and mr.KANZLEI = m.KANZLEI and mr.MANDANT = m.MANDANTENNR )
  inner join BENUTZER b on (b.KUERZEL= mr.KUERZEL)
  where  m.FIBU= ? and b.KUERZEL = ?
  order by MANDANTENNR";


        // Only Mandanten that have a MANDANTENRECHTE row for the given user in this Fibu are
        // returned, ordered by MANDANTENNR.
        OdbcCommand cmd = new OdbcCommand(sqlText, con);
        List<MandatBasisInfo> retMands = new List<MandatBasisInfo>();
        try
            {
            //Verbindung öffnen falls sie noch nicht geöffnet wurde
            if (con.State != ConnectionState.Open)
                con.Open();

            // Parameters are added in the order of the "?" markers: first FIBU, then the user's
            // KUERZEL.
            cmd.Parameters.AddWithValue("", iFibu);
            cmd.Parameters.AddWithValue("", sUserKuerzel);
            using (OdbcDataReader dr = cmd.ExecuteReader())
            while (dr.Read())
                {
                MandatBasisInfo mandInf = new MandatBasisInfo();
                // The reader is indexed by bare column names, which matches the unqualified or
                // table-qualified columns listed in the SELECT.
                mandInf.MANDANTENNR = int.Parse(dr["MANDANTENNR"].ToString());
                mandInf.KANZLEI = int.Parse(dr["KANZLEI"].ToString());
                mandInf.FIBU = int.Parse(dr["FIBU"].ToString());
                mandInf.BESCHR = dr["BESCHR"].ToString();

                retMands.Add(mandInf);
                }
            }
        catch (Exception exc)
            {
            // The error text is errMsg, a line break, and then the exception message.
            retValue.Error = new CManageError(string.Format("{0}{1}{2}",errMsg,Environment.NewLine,exc.Message));
            }
        //----------------------------- 
        if (retValue.Error == null && retMands.Count > 0)
            retValue.Result = retMands.ToArray();

        // Result was filled just above only when there was no error and at least one row was read.
        // Otherwise it keeps its default value, and any rows read before a failure are discarded.
        return retValue;
        }
    #endregion




    #region Liefert die Mandanten-Daten anhand der eindeutigen Schlüssel zurück (nur Mandanten des gegebenen Fibu-Users werden geliefert)
    /// <summary>
    /// Liefert die Mandanten-Daten anhand der eindeutigen Schlüssel zurück
    /// </summary>
    /// <param name="iMandantenNr"></param>
    /// <param name="iKanzlei"></param>
    /// <param name="iFibu"></param>
    /// <param name="sUsrKuerzel"></param>
    /// <param name="con"></param>
    static public MandantInfo GetMandById2User(int iMandantenNr, int iKanzlei, int iFibu, string sUsrKuerzel, OdbcConnection con)
      {
      // A null return means no connection, or no matching row for this key and user. A non-null
      // return either is the Mandant or carries Error.
      MandantInfo retValue =null;

      // A null connection returns plain null here, not an object with Error set.
      if (con == null)
        return null;
      //------------------------------------ 
      string sqlText = @"SELECT MANDANTENNR
  ,m.KANZLEI, m.FIBU, BESCHR, ASSFRM, SKTOLEN, WIRT_JAHR, BUCHUNGSMONAT, DSN, PWD
  ,STEUERNR, USTID, BANKKONTO, BANKKONTO2, BLZ, BLZ2, IBAN, IBAN2, FIRMENBEZ, STRASSE, PLZ
  ,ORT, LAND, TEL1, TEL2, FAX, m.EMAIL, WEB, POSTFACH, DEBIVON, DEBIBIS, KREDIVON
  ,KREDIBIS, FTPSERV, FTPPASSWD, FTPUSER, JOBSRV_ALLOWED
  ,DMS_OVERWRITEGLOBAL_ALLOWED,DMS_EXPORT_ALLOWED,DMS_EXPORT_FOLDER,DMS_EXPORT_OUTFILEFORMAT,DMS_POSTEXECUTING_ALLOW,DMS_POSTEXECUTINGAPP_PATH
  FROM MANDANTEN m inner join MANDANTENRECHTE mr on (mr.FIBU =m.FIBU and mr.KANZLEI = m.KANZLEI and mr.MANDANT = m.MANDANTENNR )
  inner join BENUTZER b on (b.KUERZEL= mr.KUERZEL)
  where m.MANDANTENNR = ? and m.KANZLEI= ? and m.FIBU= ? and b.KUERZEL = ?";

      // The column list must contain every column that GetMandInfoFromReader reads. A missing
      // column makes the reader's indexer throw, and that exception ends in the catch as an Error.
      OdbcCommand cmdGet = new OdbcCommand(sqlText, con);
      // The four parameters are bound by position to the four "?" markers in the order key,
      // KANZLEI, FIBU, user short name.
      cmdGet.Parameters.AddWithValue("", iMandantenNr);
      cmdGet.Parameters.AddWithValue("", iKanzlei);
      cmdGet.Parameters.AddWithValue("", iFibu);
      cmdGet.Parameters.AddWithValue("", sUsrKuerzel);
      OdbcDataReader dr = null;
      try
        {
        // This method does not open the connection, so the caller must pass an open one or the
        // catch below runs.
        dr = cmdGet.ExecuteReader();
        // Only the first row is read. Rows beyond it, for example from several rights entries for
        // the same user, are ignored.
        if (dr.Read())
          {
          // The retValue passed in is null and is replaced by the new object that the helper
          // returns.
          retValue = GetMandInfoFromReader(retValue, dr);
          }
        }
      catch (Exception exc)
        {
        // On failure, a fresh object carrying only Error replaces any partly mapped result.
        retValue = new MandantInfo();
        retValue.Error = new CManageError(string.Format("Fehler beim Abfragen der Mandantendaten!\nFehlerbeschreibung:\n{0}", exc.Message));
        }
      finally
        {
        if (dr != null && !dr.IsClosed)
          {
          dr.Close();
          dr = null;
          }
        }
      return retValue;
      }
    #endregion

    #region Privat sonstige
    /// <summary>
    /// Maps the current reader row to a new MandantInfo, ignoring the retValue argument. The three
    /// key columns use int.Parse and throw on NULL or non-numeric values; every other numeric
    /// column falls back to 0, and every text column reads NULL as an empty string.
    /// </summary>
    private static MandantInfo GetMandInfoFromReader(MandantInfo retValue,OdbcDataReader dr)
        {
        retValue = new MandantInfo();
        retValue.MANDANTENNR = int.Parse(dr["MANDANTENNR"].ToString());
        retValue.KANZLEI = int.Parse(dr["KANZLEI"].ToString());
        retValue.FIBU = int.Parse(dr["FIBU"].ToString());

        int iTemp;
        // The same pattern is repeated for each numeric column: TryParse on the text form, with 0
        // when it fails, so a NULL value and a value such as "12a" both become 0.
        if (!int.TryParse(dr["SKTOLEN"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.SKTOLEN = iTemp;
        retValue.BESCHR = dr["BESCHR"].ToString();
        retValue.ASSFRM = dr["ASSFRM"].ToString();
        if (!int.TryParse(dr["WIRT_JAHR"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.WIRT_JAHR = iTemp;
        if (!int.TryParse(dr["BUCHUNGSMONAT"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.BUCHUNGSMONAT = iTemp;
        // Text columns call ToString on the raw value, and a NULL column arrives as DBNull, whose
        // text form is an empty string.
        retValue.DSN = dr["DSN"].ToString();
        retValue.PWD = dr["PWD"].ToString();
        if (!int.TryParse(dr["PLZ"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.PLZ = iTemp;
        retValue.STEUERNR = dr["STEUERNR"].ToString();
        retValue.USTID = dr["USTID"].ToString();
        retValue.BANKKONTO = dr["BANKKONTO"].ToString();
        retValue.BANKKONTO2 = dr["BANKKONTO2"].ToString();
        retValue.BLZ = dr["BLZ"].ToString();
        retValue.BLZ2 = dr["BLZ2"].ToString();
        retValue.IBAN = dr["IBAN"].ToString();
        retValue.IBAN2 = dr["IBAN2"].ToString();
        retValue.FIRMENBEZ = dr["FIRMENBEZ"].ToString();
        retValue.STRASSE = dr["STRASSE"].ToString();
        retValue.ORT = dr["ORT"].ToString();
        retValue.LAND = dr["LAND"].ToString();
        retValue.TEL1 = dr["TEL1"].ToString();
        retValue.TEL2 = dr["TEL2"].ToString();
        retValue.FAX = dr["FAX"].ToString();
        retValue.EMAIL = dr["EMAIL"].ToString();
        retValue.WEB = dr["WEB"].ToString();
        retValue.POSTFACH = dr["POSTFACH"].ToString();
        if (!int.TryParse(dr["DEBIVON"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.DEBIVON = iTemp;
        if (!int.TryParse(dr["DEBIBIS"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.DEBIBIS = iTemp;
        if (!int.TryParse(dr["KREDIVON"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.KREDIVON = iTemp;
        if (!int.TryParse(dr["KREDIBIS"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.KREDIBIS = iTemp;
        retValue.FTPPASSWD = dr["FTPPASSWD"].ToString();
        retValue.FTPSERV = dr["FTPSERV"].ToString();
        retValue.FTPUSER = dr["FTPUSER"].ToString();
        if (!int.TryParse(dr["JOBSRV_ALLOWED"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.JOBSRV_ALLOWED = iTemp;

        // The DMS_* flag and format columns are stored as int and follow the same 0 fallback, so a
        // missing setting reads as 0.
        if (!int.TryParse(dr["DMS_OVERWRITEGLOBAL_ALLOWED"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.DMS_OVERWRITEGLOBAL_ALLOWED = iTemp;
        if (!int.TryParse(dr["DMS_EXPORT_ALLOWED"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.DMS_EXPORT_ALLOWED = iTemp;
        retValue.DMS_EXPORT_FOLDER = dr["DMS_EXPORT_FOLDER"].ToString();
        if (!int.TryParse(dr["DMS_EXPORT_OUTFILEFORMAT"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.DMS_EXPORT_OUTFILEFORMAT = iTemp;
        if (!int.TryParse(dr["DMS_POSTEXECUTING_ALLOW"].ToString(), out iTemp))
            {
            iTemp = 0;
            }
        retValue.DMS_POSTEXECUTING_ALLOW = iTemp;
        retValue.DMS_POSTEXECUTINGAPP_PATH = dr["DMS_POSTEXECUTINGAPP_PATH"].ToString();

        //Löschhistorie (Optionale) Felder werden hier jetzt nicht geupdatet!
        return  retValue;
        }
    #endregion

    #region Mandant-Ordner-Folder anlegen +Fibu-Rechte setzen
    /// <summary>
    /// Enum beschreibt die verschiedene Fehler/Errorwerte beim Ordner anlegen
    /// </summary>
    public enum BuildMandantFolderResult
        {
        /// <summary>
        /// alles klar
        /// </summary>
        OK = 0,
        /// <summary>
        /// The error values are negative, with -1 unused. Callers compare against the names, so OK
        /// being 0 is the only success value.
        /// </summary>
        GROUP_RIGHT_CAN_NOT_UPDATED =-2,
        FOLDER_CAN_NOT_CREATED = -3
        }

    /// <summary>
    /// legt einen: Mandanten-Folder, Eingangsrechnung-, Ausgangsrechnungs-Folder an sowie fügt noch auto-Folder zur User-Aro-Tabelle hinzu
    /// </summary>
    /// <returns></returns>
    public static BuildMandantFolderResult BuildMandantFolder(string InternHerstellerID, string strInternKuerzel,string strUserName,int mandantNr, int kanzleiNr, Dralalio.Context.FIBU fIBU,bool bSBAFlag,Dralalio.Context.DBType dbType,OdbcConnection conn)
        {
        #region Mandant- Folder anlegen und ggf. noch mit Recht auszustatten
        // With a KANZLEI number above 0, one "Rechnungen" folder is created. This call passes
        // kanzleiNr where the other branches pass mandantNr, and -1 where they pass kanzleiNr.
        if (kanzleiNr > 0)
            {
            //Folgende Ordner nur anlegen wenn nicht vorhanden
            //  Rechnungen
            Archiv.OrdnerInfo mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, kanzleiNr, -1, "Rechnungen", fIBU, dbType, conn);

            //kein Fehler?
            if (mandFolder.Error != null)
                {
                // Folder creation failing stops the method before any group is created or any
                // right is changed.
                return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                }
            //------------------------ 

            //Gruppe suchen ihrr Folder-Recht
            GruppenInfo aGruppe = UAManagement.FENSAREX.Gruppe.CreateAutoUserGroup(InternHerstellerID,strInternKuerzel, strUserName, bSBAFlag, conn);

            //RechteInfo holen
            RechteInfo rInfo = null;
            if (aGruppe.OrdnerRechte != null)
                {
                // Searches the group's existing folder rights for the entry whose ARO equals the
                // new folder's Id.
                rInfo = Array.Find(aGruppe.OrdnerRechte, r => r.ARO == mandFolder.Id);
                }
            // Rights are written only when no entry exists or when read or write is missing, so
            // repeated calls with complete rights change nothing.
            if (rInfo == null || !rInfo.LESEN || !rInfo.SCHREIBEN)
                { //OrdnerRecht unvollständig -> aktualisieren
                // The auto user group gets its rights with the arguments true, true, null. The
                // Administratoren group below gets true, true, true for the same folder.
                RechteInfos ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(aGruppe.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                if (ris.Error != null)
                    {
                    return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                    }

                //Administratoren muss auch Zubehör haben
                ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn);
                // A failure on the Administratoren update also returns
                // GROUP_RIGHT_CAN_NOT_UPDATED, while the right already given to the user's group
                // stays in place.
                if (ris.Error != null)
                    {
                    return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                    }
                }
            }
        else
            {
            //Gruppe --Rechte setzen    
            GruppenInfo aGruppe = UAManagement.FENSAREX.Gruppe.CreateAutoUserGroup(InternHerstellerID, strInternKuerzel, strUserName, bSBAFlag, conn);

            //die Folgenden Ordner bearbeiten
            //  Eingangsrechnungen, Ausgangsrechnungen
            if (fIBU == Dralalio.Context.FIBU.ADATA)
                {
                // For an ADATA Fibu, two folders are created per Mandant: Eingangsrechnungen and
                // then Ausgangsrechnungen, each followed by its own rights check.
                Archiv.OrdnerInfo mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, mandantNr, kanzleiNr, "Eingangsrechnungen", fIBU, dbType, conn);

                //kein Fehler?
                if (mandFolder.Error != null)
                    {
                    return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                    }

                // Each folder's rights are checked and updated before the next folder is created,
                // so a failure on the second folder leaves the first one fully set up.
                RechteInfo rInfo = null;
                if (aGruppe.OrdnerRechte != null)
                    {
                    rInfo = Array.Find(aGruppe.OrdnerRechte, r => r.ARO == mandFolder.Id);
                    }
                if (rInfo == null || !rInfo.LESEN || !rInfo.SCHREIBEN)
                    { //OrdnerRecht unvollständig -> aktualisieren
                    RechteInfos ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(aGruppe.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                    if (ris.Error != null)
                        {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }

                    //Administratoren muss auch Zubehör haben
                    ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn);
                    if (ris.Error != null)
                        {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                    }
                //----------------------------- 
                mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, mandantNr, kanzleiNr, "Ausgangsrechnungen", fIBU,dbType, conn);

                //kein Fehler?
                if (mandFolder.Error != null)
                    {
                    return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                    }
                //------------------------ 

                if (aGruppe.OrdnerRechte != null)
                    {
                    // rInfo is reused from the Eingangsrechnungen check. When OrdnerRechte is null
                    // it is not reassigned, but in that case it is still null, so the update below
                    // runs.
                    rInfo = Array.Find(aGruppe.OrdnerRechte, r => r.ARO == mandFolder.Id);
                    }
                if (rInfo == null || !rInfo.LESEN || !rInfo.SCHREIBEN)
                    { //OrdnerRecht unvollständig -> aktualisieren
                    RechteInfos ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(aGruppe.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                    if (ris.Error != null)
                        {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }

                    //Administratoren muss auch Zubehör haben
                    ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn);
                    if (ris.Error != null)
                        {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                    }
                }
                //----------------------------- 
            else
                {
                //Rechnungen
                Archiv.OrdnerInfo mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, mandantNr, kanzleiNr, "Rechnungen", fIBU, dbType, conn);

                //kein Fehler?
                if (mandFolder.Error != null)
                    {
                    return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                    }
                //------------------------ 
                RechteInfo rInfo = null;
                if (aGruppe.OrdnerRechte != null)
                    {
                    rInfo = Array.Find(aGruppe.OrdnerRechte, r => r.ARO == mandFolder.Id);
                    }
                if (rInfo == null || !rInfo.LESEN || !rInfo.SCHREIBEN)
                    { //OrdnerRecht unvollständig -> aktualisieren
                    RechteInfos ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(aGruppe.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                    if (ris.Error != null)
                        {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }

                    //Administratoren muss auch Zubehör haben
                    ris = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn);
                    if (ris.Error != null)
                        {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                    }                    
                }
            }

            //Erfolgreich abgeschlossen
        return BuildMandantFolderResult.OK;
        //--------------------------- 
        #endregion
        }
    #endregion

    #region stat. Hilfemethoden für Klasse
    /// <summary>
    /// Formats the three key values into a readable text. For example, 1001, 0 and 2 give
    /// "Mandantnummer: 1001, Kanzlei: 0, Fibu: 2".
    /// </summary>
    static string GetPKMsgString(int nMandNr, int nKanzlei, int nFibu)
        {
        return
        string.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}", nMandNr, nKanzlei, nFibu);
        }

    /// <summary>
    /// Builds the same key text from a full MandantInfo by passing on its MANDANTENNR, KANZLEI and
    /// FIBU.
    /// </summary>
    internal static string GetPKMsgString(MandantInfo mandInf)
        {
        return GetPKMsgString(mandInf.MANDANTENNR,mandInf.KANZLEI,mandInf.FIBU);
        }

    /// <summary>
    /// Builds the same key text from a MandatBasisInfo, whose three key fields mirror those of
    /// MandantInfo.
    /// </summary>
    internal static string GetPKMsgString(MandatBasisInfo mandInf)
        {
        return GetPKMsgString(mandInf.MANDANTENNR, mandInf.KANZLEI, mandInf.FIBU);
        }

    #endregion
    }
}
