/*
 * Reads and writes folder access rights. Group rights live in GRUPPENRECHTE, user rights come from
 * the view V_BENUTZERRECHTE, and the table BENUTZERRECHTE is refilled from that view. Each right
 * is a folder ID (ARO) with write, read and delete flags, stored as J or N and exposed as
 * booleans, where only J reads as true. The public group methods check the connection, the group
 * name and that the group exists, then call their internal WithoutParamCheck counterparts, and
 * they report database failures through a CManageError instead of throwing. Document lookups map a
 * document UID to the UID of its containing Heft through SYS_SUCHTAB.
 */
namespace UAManagement.FENSAREX
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;
    using Archiv;

    public class Rechte
    {
        /// <summary>
        /// This overload owns its connection: it opens one from the connection string, delegates to
        /// the OdbcConnection overload and closes it in finally. If opening fails, or an exception
        /// escapes the delegate, the result is a RechteInfo that carries only an error.
        /// </summary>
        public static RechteInfo GetUserRechteByARO(string sARO, string sKuerzel, string sCon)
        {
            RechteInfo result = null;
            OdbcConnection conn = new OdbcConnection(sCon);
            try
            {
                conn.Open();
                result = GetUserRechteByARO(sARO, sKuerzel, conn);
            }
            catch
            {
                result = new RechteInfo();
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung!");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
            return result;
        }
        /// <summary>
        /// Returns true exactly when GetHeftUIDToDocUID finds a Heft for the document through the
        /// Kuerzel's ORDNER table. A document whose folder is not in that table therefore reads as
        /// not readable.
        /// </summary>
        public static BoolResult HasArcDocReadRight(string sKurzel, string sDocUID, OdbcConnection conn)
        {
            if (!string.IsNullOrEmpty(GetHeftUIDToDocUID(sKurzel, sDocUID, conn)))
                return new BoolResult(true);
            return new BoolResult(false);
        }

        public static string GetHeftUIDToDocUID(string sKuerzel, string sDocUID, OdbcConnection conn)
        {
            // The Kuerzel is spliced into a table name, which a parameter cannot supply, so it
            // must pass User.KurzelIsValid first. A document UID containing an apostrophe is also
            // turned away. Both cases return null, and so does a lookup with no match.
            if (!User.KurzelIsValid(sKuerzel) || sDocUID.Contains("'"))
                return null;

            // Joining on ARO limits the lookup to documents whose folder appears in the Kuerzel's
            // ORDNER table. ExecuteScalar takes the first column of the first row.
            using (OdbcCommand cmd = new OdbcCommand($"select UID_HEFT as SST_HEFT_UID from SYS_SUCHTAB inner join {sKuerzel}_ORDNER on ({sKuerzel }_ORDNER.ARO = SYS_SUCHTAB.ARO) where UID_THIS = ?", conn))
            {
                cmd.Parameters.AddWithValue("", sDocUID);
                string sResult = cmd.ExecuteScalar()?.ToString();

                if (!string.IsNullOrEmpty(sResult))
                    return sResult;
            }
            return null;
        }

        /// <summary>
        /// Does the same lookup without the per-user folder join, so any document in SYS_SUCHTAB
        /// resolves whatever its folder.
        /// </summary>
        public static string GetHeftUIDToDocUIDAsSystem(string sDocUID, OdbcConnection conn)
        {
            if (sDocUID.Contains("'"))
                return null;

            using (OdbcCommand cmd = new OdbcCommand("select UID_HEFT as SST_HEFT_UID from SYS_SUCHTAB where UID_THIS = ?", conn))
            {
                cmd.Parameters.AddWithValue("", sDocUID);
                string sResult = cmd.ExecuteScalar()?.ToString();

                if (!string.IsNullOrEmpty(sResult))
                    return sResult;
            }
            return null;
        }
        /// <summary>
        /// Opens and disposes its own connection, and an exception from Open is not caught here.
        /// </summary>
        public static string GetHeftUIDToDocUIDAsSystem(string sDocUID, string sConn)
        {
            using (OdbcConnection conn = new OdbcConnection(sConn))
            {
                conn.Open();
                return GetHeftUIDToDocUIDAsSystem(sDocUID, conn);
            }
        }

        /// <summary>
        /// Makes sure the group that Gruppe.CreateAutoUserGroup returns for the user holds both
        /// read and write on the folder. If its OrdnerRechte already have both for ordner.Id,
        /// nothing is written. Otherwise the group gets read and write, with delete left as stored,
        /// and then the Administratoren group gets all three flags. The method returns false if
        /// either update reports an error.
        /// </summary>
        public static bool SetFolderRightToUser(UserInfo user, OrdnerInfo ordner, bool bSBAFlag, OdbcConnection conn)
        {
            GruppenInfo groupToUser = Gruppe.CreateAutoUserGroup(null, user.KUERZEL, user.NAME, bSBAFlag, conn, null);
            RechteInfo folderRight = null;

            if (groupToUser.OrdnerRechte != null)
            {
                folderRight = Array.Find(groupToUser.OrdnerRechte, r => r.ARO == ordner.Id);
            }

            if (folderRight == null || !folderRight.LESEN || !folderRight.SCHREIBEN)
            {
                // Passing null for the delete flag keeps the stored flag, or leaves it false for a
                // new row.
                if (Rechte.UpdateGruppenRechte(groupToUser.NAME, new string[] { ordner.Id }, true, true, null, conn).Error != null)
                {
                    return false;
                }
                if (Rechte.UpdateGruppenRechte("Administratoren", new string[] { ordner.Id }, true, true, true, conn).Error != null)
                {
                    return false;
                }
            }
            return true;
        }


    /// <summary>
    /// Reads the stored BENUTZERRECHTE table, not the view, so the result is only as current as the
    /// last UpdateUserRightsTabFromView. Each RechteInfo gets the Kuerzel as its Id. On an
    /// exception Result stays unset and Error carries the message. The connection is not closed
    /// here.
    /// </summary>
    public static RechteInfos GetUserRechteByKuerzel(string sKuerzel, OdbcConnection con)
    {
      RechteInfos rRechte = new RechteInfos();
      OdbcCommand cmd = new OdbcCommand(@"
SELECT KUERZEL, ARO, SCHREIBEN, LESEN, LOESCHEN
FROM BENUTZERRECHTE
WHERE KUERZEL = ?", con);
      cmd.Parameters.AddWithValue("", sKuerzel);
      OdbcDataReader sqlDataReader = null;
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        sqlDataReader = cmd.ExecuteReader();
        List<RechteInfo> lst = new List<RechteInfo>();
        while (sqlDataReader.Read())
        {
          RechteInfo recht = new RechteInfo();
          {
            recht.Id = sKuerzel;
            recht.ARO = sqlDataReader["ARO"].ToString();
            // Only the exact text J counts as granted. N, NULL (which gives empty text) or
            // anything else reads as false.
            recht.SCHREIBEN = sqlDataReader["SCHREIBEN"].ToString() == "J";
            recht.LESEN = sqlDataReader["LESEN"].ToString() == "J";
            recht.LOESCHEN = sqlDataReader["LOESCHEN"].ToString() == "J";
          };
          lst.Add(recht);
        }
        rRechte.Result = lst.ToArray();
      }
      catch (Exception ex)
      {
        rRechte.Error = new CManageError("RechteInfos konnte nicht erstellt werden." + Environment.NewLine + " -" + ex.Message);
      }
      finally
      {
        if (sqlDataReader != null)
        {
          if (!sqlDataReader.IsClosed)
            sqlDataReader.Close();
          sqlDataReader = null;
        }
      }
      return rRechte;
    }

    /// <summary>
    /// Queries the view V_BENUTZERRECHTE directly for one folder. Id and ARO are filled whether or
    /// not a row exists. With no row all three flags are false, and only the first row is read.
    /// </summary>
    public static RechteInfo GetUserRechteByARO(string sARO, string sKuerzel, OdbcConnection con)
    {
      RechteInfo rRechte = new RechteInfo();
      OdbcCommand cmd = new OdbcCommand(@"
SELECT KUERZEL, ARO, SCHREIBEN, LESEN, LOESCHEN
FROM V_BENUTZERRECHTE
WHERE KUERZEL = ? AND ARO = ?", con);
      cmd.Parameters.AddWithValue("", sKuerzel);
      cmd.Parameters.AddWithValue("", sARO);
      OdbcDataReader sqlDataReader = null;
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        sqlDataReader = cmd.ExecuteReader();
        rRechte.Id = sKuerzel;
        rRechte.ARO = sARO;
        if (sqlDataReader.Read())
        {
          {
            rRechte.SCHREIBEN = sqlDataReader["SCHREIBEN"].ToString() == "J";
            rRechte.LESEN = sqlDataReader["LESEN"].ToString() == "J";
            rRechte.LOESCHEN = sqlDataReader["LOESCHEN"].ToString() == "J";
          }
        }
        else
        {
          rRechte.SCHREIBEN = false;
          rRechte.LESEN = false;
          rRechte.LOESCHEN = false;
        }
      }
      catch (Exception ex)
      {
        rRechte.Error = new CManageError("RechteInfos konnte nicht erstellt werden." + Environment.NewLine + " -" + ex.Message);
      }
      finally
      {
        if (sqlDataReader != null)
        {
          if (!sqlDataReader.IsClosed)
            sqlDataReader.Close();
          sqlDataReader = null;
        }
      }
      return rRechte;
    }

    /// <summary>
    /// Returns an error when con is null, the name is invalid or GRUPPE has no row with that name.
    /// If the count cannot be parsed as a number, the check counts as passed and the rights are
    /// read anyway.
    /// </summary>
    public static RechteInfos GetGruppenRechte(string sGruppenName, OdbcConnection con)
    {
      RechteInfos rRechte = new RechteInfos();
      if (con == null)
      {
        rRechte.Error = new CManageError("Der Parameter con ist null.");
        return rRechte;
      }
      if (!Gruppe.IsValidName(sGruppenName))
      {
        rRechte.Error = new CManageError("Der Parameter sGruppenName ist ungültig.");
        return rRechte;
      }
      OdbcCommand cmd = new OdbcCommand("select count(*) from GRUPPE where NAME = ?", con);
      cmd.Parameters.AddWithValue("", sGruppenName);
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        object o = cmd.ExecuteScalar();
        int iTmp = -1;
        if (o != null && Int32.TryParse(o.ToString(), out iTmp))
        {
          if (iTmp == 0)
          {
            rRechte.Error = new CManageError(String.Format(@"Die Gruppe '{0}' existiert nicht.", sGruppenName));
          }
        }
      }
      catch (Exception ex)
      {
        rRechte.Error = new CManageError(String.Format(@"Gruppenrechte konnten nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
        return rRechte;
      }
      if (rRechte.Error == null)
      {
        // The validated object is replaced by the result of the unchecked read, including that
        // read's own Error.
        rRechte = GetGruppenRechteWithoutParamCheck(sGruppenName, con);
      }
      return rRechte;
    }

    /// <summary>
    /// Result is left null, not empty, when the group has no rights rows, so a caller must treat a
    /// null Result with no Error as no rights.
    /// </summary>
    internal static RechteInfos GetGruppenRechteWithoutParamCheck(string sGruppenName, OdbcConnection con)
    {
      RechteInfos rRechte = new RechteInfos();
      List<RechteInfo> lst = new List<RechteInfo>();
      OdbcCommand cmd = new OdbcCommand(@"
SELECT NAME, ARO, SCHREIBEN, LESEN, LOESCHEN
FROM GRUPPENRECHTE
WHERE NAME = ?", con);
      cmd.Parameters.AddWithValue("", sGruppenName);
      OdbcDataReader sqlDataReader = null;
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        sqlDataReader = cmd.ExecuteReader();
        while (sqlDataReader.Read())
        {
          RechteInfo recht = new RechteInfo();
          {
            recht.Id = sqlDataReader["NAME"].ToString();
            recht.ARO = sqlDataReader["ARO"].ToString();
            recht.SCHREIBEN = sqlDataReader["SCHREIBEN"].ToString() == "J";
            recht.LESEN = sqlDataReader["LESEN"].ToString() == "J";
            recht.LOESCHEN = sqlDataReader["LOESCHEN"].ToString() == "J";
          };
          lst.Add(recht);
        }
      }
      catch (Exception ex)
      {
        rRechte.Error = new CManageError("RechteInfos konnte nicht erstellt werden." + Environment.NewLine + " -" + ex.Message);
      }
      finally
      {
        if (sqlDataReader != null)
        {
          if (!sqlDataReader.IsClosed)
            sqlDataReader.Close();
          sqlDataReader = null;
        }
      }
      // Worked case: a group with two rows gives a Result of length 2, while a group with none
      // gives a null Result and a null Error.
      if (rRechte.Error == null && lst.Count > 0)
      {
        rRechte.Result = lst.ToArray();
      }
      return rRechte;
    }

    /// <summary>
    /// Returns null on success. It runs the same checks as GetGruppenRechte, then removes all
    /// GRUPPENRECHTE rows of the group and leaves the GRUPPE row untouched.
    /// </summary>
    public static CManageError DeleteGruppenRechte(string sGruppenName, OdbcConnection con)
    {
      CManageError rRechte = null;
      if (con == null)
      {
        rRechte = new CManageError("Der Parameter con ist null.");
        return rRechte;
      }
      if (!Gruppe.IsValidName(sGruppenName))
      {
        rRechte = new CManageError("Der sGruppenName con ist ungültig.");
        return rRechte;
      }
      OdbcCommand cmd = new OdbcCommand("select count(*) from GRUPPE where NAME = ?", con);
      cmd.Parameters.AddWithValue("", sGruppenName);
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        object o = cmd.ExecuteScalar();
        int iTmp = -1;
        if (o != null && Int32.TryParse(o.ToString(), out iTmp))
        {
          if (iTmp == 0)
          {
            rRechte = new CManageError(String.Format(@"Die Gruppe '{0}' existiert nicht.", sGruppenName));
          }
        }
      }
      catch (Exception ex)
      {
        rRechte = new CManageError(String.Format(@"Gruppenrechte konnten nicht gelöscht werden. {0}{1}", Environment.NewLine, ex.Message));
        return rRechte;
      }
      if (rRechte == null)
      {
        rRechte = DeleteGruppenRechteWithoutParamCheck(sGruppenName, con);
      }
      return rRechte;
    }

    /// <summary>
    /// Removes every rights row of the name in one statement, and zero matching rows is not an
    /// error.
    /// </summary>
    internal static CManageError DeleteGruppenRechteWithoutParamCheck(string sGruppenName, OdbcConnection con)
    {
      CManageError rRechte = null;
      OdbcCommand cmd = new OdbcCommand("delete from GRUPPENRECHTE where NAME = ?", con);
      cmd.Parameters.AddWithValue("", sGruppenName);
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        cmd.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        rRechte = new CManageError(String.Format(@"Gruppenrechte konnten nicht gelöscht werden. {0}{1}", Environment.NewLine, ex.Message));
        return rRechte;
      }
      return rRechte;
    }

    /// <summary>
    /// Validates con, the group name and the folder ID, and checks that both the group and the
    /// folder (ORDNER.ARO) exist before anything is inserted. An error from any step skips the
    /// insert.
    /// </summary>
    public static RechteInfo Create(string sGruppenName, string sArchivOrdnerId, bool bSreiben, bool bLesen, bool bLoeschen, OdbcConnection con)
    {
      RechteInfo rRecht = new RechteInfo();
      if (con == null)
      {
        rRecht.Error = new CManageError("Der Parameter con ist null.");
        return rRecht;
      }
      if (!Gruppe.IsValidName(sGruppenName))
      {
        rRecht.Error = new CManageError("Der Parameter sGrupenName ist ungültig.");
        return rRecht;
      }
      if (!UAManagement.Archiv.Ordner.IsValidId(sArchivOrdnerId))
      {
        rRecht.Error = new CManageError("Der Parameter sArchivOrdnerId ist ungültig.");
        return rRecht;
      }
      OdbcCommand cmd = new OdbcCommand("select count(*) from GRUPPE where NAME = ?", con);
      cmd.Parameters.AddWithValue("", sGruppenName);
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        int iTmp = -1;
        object o = cmd.ExecuteScalar();
        if (o != null && Int32.TryParse(o.ToString(), out iTmp))
        {
          if (iTmp == 0)
          {
            rRecht.Error = new CManageError(String.Format(@"Die Gruppe '{0}' existiert nicht.", sGruppenName));
          }
        }
        if (rRecht.Error == null)
        {
          // The same command object is reused, and clearing the parameters first means the folder
          // check binds only the folder ID.
          cmd.Parameters.Clear();
          cmd.CommandText = "select count(*) from ORDNER where ARO = ?";
          cmd.Parameters.AddWithValue("", sArchivOrdnerId);
          iTmp = -1;
          o = cmd.ExecuteScalar();
          if (o != null && Int32.TryParse(o.ToString(), out iTmp))
          {
            if (iTmp == 0)
            {
              rRecht.Error = new CManageError(String.Format(@"Der Archivordner mit ID'{0}' existiert nicht.", sArchivOrdnerId));
            }
          }
        }
      }
      catch (Exception ex)
      {
        rRecht.Error = new CManageError(String.Format(@"RechteInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
      }
      if (rRecht.Error == null)
      {
        // On success the returned object is the one from the insert, with Id, ARO and the flags
        // filled.
        rRecht = CreateWithoutParamCheck(sGruppenName, sArchivOrdnerId, bSreiben, bLesen, bLoeschen, con);
      }
      return rRecht;
    }

    /// <summary>
    /// Only the insert runs, because the select text the command is built with is replaced before
    /// it executes. Error is still null at the inner check, so the insert always proceeds. Flags
    /// are written as J or N, and on failure only Error is set.
    /// </summary>
    internal static RechteInfo CreateWithoutParamCheck(string sGruppenName, string sArchivOrdnerId, bool bSreiben, bool bLesen, bool bLoeschen, OdbcConnection con)
    {
      RechteInfo rRecht = new RechteInfo();
      OdbcCommand cmd = new OdbcCommand("select count(*) from GRUPPE where NAME = ?", con);
      cmd.Parameters.AddWithValue("", sGruppenName);
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        if (rRecht.Error == null)
        {
          cmd.Parameters.Clear();
          cmd.CommandText = "insert into GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN) values (?, ?, ?, ?, ?)";
          cmd.Parameters.AddWithValue("", sGruppenName);
          cmd.Parameters.AddWithValue("", sArchivOrdnerId);
          cmd.Parameters.AddWithValue("", bSreiben ? "J" : "N");
          cmd.Parameters.AddWithValue("", bLesen ? "J" : "N");
          cmd.Parameters.AddWithValue("", bLoeschen ? "J" : "N");
          cmd.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        rRecht.Error = new CManageError(String.Format(@"RechteInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
      }
      if (rRecht.Error == null)
      {
        rRecht.Id = sGruppenName;
        rRecht.ARO = sArchivOrdnerId;
        rRecht.SCHREIBEN = bSreiben;
        rRecht.LESEN = bLesen;
        rRecht.LOESCHEN = bLoeschen;
      }
      return rRecht;
    }

    /// <summary>
    /// Sets the flags of one group on many folders at once. A null flag keeps the stored value
    /// (false for a folder without a row), while true or false overwrites it. Existing rows are
    /// updated and missing ones inserted. A row whose three flags all end up false is deleted, and
    /// a new folder in that state is never inserted. Result lists only the rows that still grant
    /// something. A null sAroArr returns with neither Result nor Error.
    /// </summary>
    public static RechteInfos UpdateGruppenRechte(string sGruppenName, string[] sAroArr, bool? bSreiben, bool? bLesen, bool? bLoeschen, OdbcConnection con)
    {
      RechteInfos rRechte = new RechteInfos();
      List<RechteInfo> lstUpdate = new List<RechteInfo>();
      List<RechteInfo> lstInsert = new List<RechteInfo>();
      List<RechteInfo> lstResult = new List<RechteInfo>();
      if (con == null)
      {
        rRechte.Error = new CManageError("Der Parameter con ist null.");
        return rRechte;
      }
      if (!Gruppe.IsValidName(sGruppenName))
      {
        rRechte.Error = new CManageError("Der Parameter sGrupenName ist ungültig.");
        return rRechte;
      }
      if (sAroArr == null)
      {
        return rRechte;
      }
      bool bAllOk = true;
      foreach (string item in sAroArr)
      {
        if (!UAManagement.Archiv.Ordner.IsValidId(item))
        {
          bAllOk = false;
          break;
        }
      }
      // An invalid folder ID sets Error. The group query below still runs, but the Error makes the
      // whole write block skip, so nothing is changed.
      if (!bAllOk)
      {
        rRechte.Error = new CManageError("Mindestens ein ArcOrdnerId ist ungültig.");
      }

      OdbcCommand cmdCheck = new OdbcCommand("select NAME, BESCHR, RECHTE, INAKTIV from GRUPPE where NAME = ?", con);
      cmdCheck.Parameters.AddWithValue("", sGruppenName);
      OdbcDataReader sqlDataReader =null;
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        sqlDataReader = cmdCheck.ExecuteReader();
        if (!sqlDataReader.Read())
        {
          rRechte.Error = new CManageError(String.Format(@"Die Gruppe '{0}' existiert nicht.", sGruppenName));
        }
        // The reader must be closed before the command is reused, and each loop pass below does
        // the same.
        sqlDataReader.Close();
        if (rRechte.Error == null)
        {
          // All reads finish before any write. Each folder is sorted into lstUpdate if its row
          // exists or into lstInsert if it does not.
          foreach (string aro in sAroArr)
          {
            cmdCheck.Parameters.Clear();
            cmdCheck.CommandText = "select NAME, ARO, SCHREIBEN, LESEN, LOESCHEN from GRUPPENRECHTE where NAME = ? and ARO = ?";
            cmdCheck.Parameters.AddWithValue("", sGruppenName);
            cmdCheck.Parameters.AddWithValue("", aro);
            sqlDataReader = cmdCheck.ExecuteReader();
            if (sqlDataReader.Read())
            {
              RechteInfo oCurrRecht = new RechteInfo
              {
                Id = sqlDataReader["NAME"].ToString(),
                ARO = sqlDataReader["ARO"].ToString(),
                LESEN = sqlDataReader["LESEN"].ToString() == "J" ? true : false,
                LOESCHEN = sqlDataReader["LOESCHEN"].ToString() == "J" ? true : false,
                SCHREIBEN = sqlDataReader["SCHREIBEN"].ToString() == "J" ? true : false,
              };
              lstUpdate.Add(oCurrRecht);
            }
            else
            {
              RechteInfo oCurrRecht = new RechteInfo
              {
                Id = sGruppenName,
                ARO = aro,
                LESEN = false,
                LOESCHEN = false,
                SCHREIBEN = false
              };
              lstInsert.Add(oCurrRecht);
            }
            sqlDataReader.Close();
          }
          {
            List<RechteInfo> deletelist = new List<RechteInfo>();
            cmdCheck.CommandText = "update GRUPPENRECHTE set SCHREIBEN = ?, LESEN = ?, LOESCHEN = ? where NAME = ? and ARO = ?";
            foreach (RechteInfo InfoCurrRecht in lstUpdate)
            {
              cmdCheck.Parameters.Clear();
              // Worked case: a stored row of S=J L=N D=N with bSreiben null, bLesen true and
              // bLoeschen null becomes S=J L=J D=N and is updated. With bSreiben false and the
              // others null, a row of S=J only becomes all N and moves to deletelist.
              string sLeser = bSreiben == null ? InfoCurrRecht.SCHREIBEN ? "J" : "N"  : (bool)bSreiben ? "J" : "N";
              cmdCheck.Parameters.AddWithValue("", sLeser);
              InfoCurrRecht.SCHREIBEN = sLeser == "J" ? true : false;
              sLeser = bLesen == null ? InfoCurrRecht.LESEN ? "J" : "N" : (bool)bLesen ? "J" : "N";
              cmdCheck.Parameters.AddWithValue("", sLeser);
              InfoCurrRecht.LESEN = sLeser == "J" ? true : false;
              sLeser = bLoeschen == null ? InfoCurrRecht.LOESCHEN ? "J" : "N" : (bool)bLoeschen ? "J" : "N";
              cmdCheck.Parameters.AddWithValue("", sLeser);
              InfoCurrRecht.LOESCHEN = sLeser == "J" ? true : false;
              cmdCheck.Parameters.AddWithValue("", sGruppenName);
              cmdCheck.Parameters.AddWithValue("", InfoCurrRecht.ARO);
              // Parameters are bound even for rows that will be deleted, and they are cleared on
              // the next pass.
              if (InfoCurrRecht.LOESCHEN || InfoCurrRecht.SCHREIBEN || InfoCurrRecht.LESEN)
              {
                lstResult.Add(InfoCurrRecht);
                cmdCheck.ExecuteNonQuery();
              }
              else
              {
                deletelist.Add(InfoCurrRecht);
              }
            }
            cmdCheck.CommandText = "insert into GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN)  values (?, ?, ?, ?, ?)";
            foreach (RechteInfo InfoCurrRecht in lstInsert)
            {
              cmdCheck.Parameters.Clear();
              cmdCheck.Parameters.AddWithValue("", sGruppenName);
              cmdCheck.Parameters.AddWithValue("", InfoCurrRecht.ARO);
              string sLeser = bSreiben == null ? InfoCurrRecht.SCHREIBEN ? "J" : "N" : (bool)bSreiben ? "J" : "N";
              cmdCheck.Parameters.AddWithValue("", sLeser);
              InfoCurrRecht.SCHREIBEN = sLeser == "J" ? true : false;
              sLeser = bLesen == null ? InfoCurrRecht.LESEN ? "J" : "N" : (bool)bLesen ? "J" : "N";
              cmdCheck.Parameters.AddWithValue("", sLeser);
              InfoCurrRecht.LESEN = sLeser == "J" ? true : false;
              sLeser = bLoeschen == null ? InfoCurrRecht.LOESCHEN ? "J" : "N" : (bool)bLoeschen ? "J" : "N";
              cmdCheck.Parameters.AddWithValue("", sLeser);
              InfoCurrRecht.LOESCHEN = sLeser == "J" ? true : false;
              // A new folder whose resolved flags are all false is not inserted.
              if (InfoCurrRecht.LOESCHEN || InfoCurrRecht.SCHREIBEN || InfoCurrRecht.LESEN)
              {
                lstResult.Add(InfoCurrRecht);
                cmdCheck.ExecuteNonQuery();
              }
            }
            // Deletes run last, after all updates and inserts.
            cmdCheck.CommandText = "delete from GRUPPENRECHTE where NAME = ? and ARO = ?";
            foreach (RechteInfo InfoCurrRecht in deletelist)
            {
              cmdCheck.Parameters.Clear();
              cmdCheck.Parameters.AddWithValue("", sGruppenName);
              cmdCheck.Parameters.AddWithValue("", InfoCurrRecht.ARO);
              cmdCheck.ExecuteNonQuery();
            }
          }
        }
      }
      catch (Exception ex)
      {
        rRechte.Result = null;
        rRechte.Error = new CManageError(String.Format(@"RechteInfos kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
      }
      finally
      {
        if (sqlDataReader != null)
        {
          if (!sqlDataReader.IsClosed)
            sqlDataReader.Close();
          sqlDataReader = null;
        }
      }
      // Result is set only on success, so on error it stays null.
      if (rRechte.Error == null)
      {
        rRechte.Result = lstResult.ToArray();
      }
      return rRechte;
    }

    //Tabelle "BenutzerRechte" - Ansicht "V_BENUTZERRECHTE"
    public static CManageError UpdateUserRightsTabFromView(OdbcConnection con)
    {
      // Rebuilds BENUTZERRECHTE as a full copy of V_BENUTZERRECHTE. The table is truncated first
      // so that the insert does not duplicate rows, and then every row of the view is copied in.
      // Returns null on success or an error otherwise, and the connection stays open.
      CManageError rRecht = null;
      if (con == null)
      {
        rRecht = new CManageError("Der Parameter con ist null.");
        return rRecht;
      }
      string SQLCmdTruncateBenutzerRechte = @"TRUNCATE TABLE BENUTZERRECHTE";
      try
      {
        if (con.State != ConnectionState.Open)
        {
          con.Open();
        }
        OdbcCommand cmd = new OdbcCommand(SQLCmdTruncateBenutzerRechte, con);
        cmd.ExecuteNonQuery();
        // The insert column list and the select list must stay in the same order, because columns
        // are matched by position.
        cmd.CommandText = @"insert into BENUTZERRECHTE (KUERZEL, ARO,SCHREIBEN,LESEN,LOESCHEN)
  select V_BENUTZERRECHTE.KUERZEL, V_BENUTZERRECHTE.ARO,V_BENUTZERRECHTE.SCHREIBEN,V_BENUTZERRECHTE.LESEN,V_BENUTZERRECHTE.LOESCHEN 
  from V_BENUTZERRECHTE;";
        cmd.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        rRecht = new CManageError(String.Format(@"Die BENUTZERRECHTE-Tabelle konnte nicht aktualisiert werden. {0}{1}", Environment.NewLine, ex.Message));
      }
      return rRecht;
    }
  }
}
