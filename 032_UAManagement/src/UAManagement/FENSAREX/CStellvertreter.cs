/*
 * Manages deputy entries in the SYS_BENUTZER_STELLVERTRETER table over a caller-supplied ODBC
 * connection. Each row links an owner kürzel (KUERZEL) to a deputy user or group (NAME, with the
 * kind in TYP) for a BEGINDATE–ENDDATE window. The create and update paths run the deputy-right
 * check and duplicate or overlap checks before writing. The read paths map rows into
 * CStellvertreterInfo and then resolve display names through User lookups. Rows written by the
 * create paths carry TRANSITIV 0, while the chain rebuild deletes and re-inserts rows with
 * TRANSITIV 1. The workflow history builders query entries active now to say who acted on whose
 * behalf.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

using UAManagement.FENSAREX;
using UAManagement.Fibu;
using UAManagement.Helpers;
using Dralalio.Context;

namespace UAManagement.FENSAREX
{
    /// <summary>
    /// Holds no fields. Each static method works only through the connection passed in, and no
    /// method here closes that connection, so the caller owns its lifetime.
    /// </summary>
    public class CStellvertreter
    {
        #region Create
        /// <summary>
        /// Returns the same svi it was given, so callers learn the outcome from svi.Error. That is
        /// either the right check's error or any error AddNewVertretungToDB set for an unopenable
        /// connection, an exact copy, an overlap or a failed insert. When KUERZEL equals the deputy
        /// name nothing is inserted and Error stays unset. Both display names are resolved even
        /// when the insert failed.
        /// </summary>
        public static CStellvertreterInfo Create(CStellvertreterInfo svi, OdbcConnection con)
        {
            // The check refuses only when the deputy user or group was found and its
            // CAN_WORK_AS_DEPUTY flag is 0. A failed lookup of the deputy lets the entry through.
            var rightCheck = CheckUserGroupHasRightForDeputy(svi, con);
            if (rightCheck.Error != null)
            {
                svi.Error = rightCheck.Error;
                return svi;
            }

            // TRANSITIV 0 marks a directly entered row, as opposed to the 1 that the chain rebuild
            // writes.
            AddNewVertretungToDB(svi, 0, con);
            InitializeFullname(con, new CStellvertreterInfo[] { svi });
            InitializeKuerzelFullname(con, new CStellvertreterInfo[] { svi });
            return svi;

        }

        #endregion Create

        #region Read

        /// <summary>
        /// Lists the deputies entered for one owner kürzel, newest BEGINDATE first, keeping only
        /// TRANSITIV 0 rows. The connection is opened before the kürzel is validated, so an
        /// unopenable connection reports that error even when the kürzel is invalid.
        /// </summary>
        public static CStellvertreterInfos GetById(string sKuerzel, OdbcConnection con)
        {
            var stellvertreterInfos = new CStellvertreterInfos();
            if (OpenDatabaseConnectionIfClosed(con) == false)
            {
                stellvertreterInfos.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return stellvertreterInfos;
            }

            var infos = new List<CStellvertreterInfo>();
            if (User.KurzelIsValid(sKuerzel) == false)
            {
                stellvertreterInfos.Error = new CManageError("Der Parameter Kuerzel ist ungültig.");
                return stellvertreterInfos;
            }

            OdbcCommand oCmd = new OdbcCommand("", con);

            // The direct casts below require non-NULL dates and a TYP column boxed as the enum's
            // underlying integer type. Otherwise the cast throws and the inner catch turns it into
            // a generic message.
            oCmd.CommandText = "SELECT * FROM SYS_BENUTZER_STELLVERTRETER WHERE KUERZEL=? AND TRANSITIV=0 order by BEGINDATE DESC";
            oCmd.Parameters.AddWithValue("", sKuerzel);
            OdbcDataReader oRead = null;
            try
            {
                try
                {
                    oRead = oCmd.ExecuteReader();
                    while (oRead.Read())
                    {

                        infos.Add(new CStellvertreterInfo()
                        {
                            ID = oRead["ID"].ToString(),
                            KUERZEL = oRead["KUERZEL"].ToString(),
                            Description = oRead["DESCRIPTION"].ToString(),
                            StellvertreterTyp = (StellvertreterTypes)oRead["TYP"],
                            StellvertreterIdentifier = oRead["NAME"].ToString(),
                            BeginDateTime = (DateTime)oRead["BEGINDATE"],
                            EndDateTime = (DateTime)oRead["ENDDATE"]
                        });
                    }
                }
                catch (Exception)
                {
                    // The original exception is replaced by a message naming the kürzel, and the
                    // outer catch then stores only that message in Error.
                    throw new Exception(string.Format("Fehler beim Abfragen der Stellvertreter-Informationen für Benutzer : {0}", sKuerzel));
                }
                finally
                {
                    if (oRead != null && oRead.IsClosed == false)
                    {
                        oRead.Close();
                    }
                }

                // The name lookups run only after the finally block has closed the reader, and
                // they send further commands over the same connection.
                InitializeFullname(con, infos.ToArray());
                InitializeKuerzelFullname(con, infos.ToArray());
            }
            catch (Exception e)
            {
                // Error and StellvertreterInfo can both be set, because any rows read before the
                // failure are still assigned on the next line.
                stellvertreterInfos.Error = new CManageError(e.Message);
            }

            stellvertreterInfos.StellvertreterInfo = infos.ToArray();

            return stellvertreterInfos;
        }

        /// <summary>
        /// Returns the owner kürzels for whom sKuerzel is deputy at the given moment, or now when
        /// date is null. sKuerzel can be deputy directly, as NAME in a TYP 0 row, or as a member
        /// (GRPBEN.BENKUERZEL) of the group named in a TYP 2 row. Unlike the other readers, it
        /// neither catches exceptions nor fills names. The list can hold the same kürzel more than
        /// once if several rows match.
        /// </summary>
        public static string[] GetEingetragenAlsVertreterBei(string sKuerzel, OdbcConnection con, DateTime? date = null)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
            OdbcCommand oCmd = new OdbcCommand("", con);
            // For a TYP 2 row the join yields one row per member of the named group, and the
            // filter keeps only the member equal to sKuerzel. BETWEEN includes both bounds, so a
            // moment equal to BEGINDATE or ENDDATE still matches.
            oCmd.CommandText = @"select KUERZEL, TYP, NAME, BENKUERZEL from SYS_BENUTZER_STELLVERTRETER left join GRPBEN on GRPBEN.GRPNAME = SYS_BENUTZER_STELLVERTRETER.NAME where ((NAME = ? and TYP = 0) or (BENKUERZEL = ? and TYP = 2)) AND ? between BEGINDATE and ENDDATE";
            // Both placeholders get the same kürzel: one for the direct match and one for the
            // group-member match. A null kürzel becomes an empty string so that each parameter
            // still carries a value.
            oCmd.Parameters.AddWithValue("", sKuerzel ?? string.Empty);
            oCmd.Parameters.AddWithValue("", sKuerzel ?? string.Empty);

            if (date == null)
            {
                // Without a date, the client clock's current time is compared against the stored
                // windows.
                oCmd.Parameters.AddWithValue("", DateTime.Now);
            }
            else
            {
                oCmd.Parameters.AddWithValue("", date);
            }
            
            List<string> kurzelInGroupsOrForUser = new List<string>();

            using (var reader = oCmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // A TYP that doesn't parse becomes int.MinValue. That value matches neither
                    // branch, so the row adds nothing to the result.
                    if (!int.TryParse(reader["TYP"].ToString(), out int typ))
                    {
                        typ = int.MinValue;
                    }

                    string BenuzterKuerzelToCheck = string.Empty;
                    if (typ == 0)
                    {
                        // Both branches take the owner's KUERZEL. A NULL there yields an empty
                        // string, which the check below drops.
                        BenuzterKuerzelToCheck = reader["KUERZEL"] is DBNull ? string.Empty : reader["KUERZEL"].ToString();
                    }
                    else if (typ == 2)
                    {
                        BenuzterKuerzelToCheck = reader["KUERZEL"] is DBNull ? string.Empty : reader["KUERZEL"].ToString();
                    }

                    if (!string.IsNullOrEmpty(BenuzterKuerzelToCheck))
                    {
                        kurzelInGroupsOrForUser.Add(BenuzterKuerzelToCheck);
                    }

                }
            }

            return kurzelInGroupsOrForUser.ToArray();
        }

       
        /// <summary>
        /// Finds entries in which sKuerzel is the deputy (NAME), whatever their TRANSITIV value,
        /// whose window overlaps dtBegin–dtEnd according to CHelpFunctions.DatesOverlap. Passing
        /// the same instant twice, as the history builders do with DateTime.Now, asks which entries
        /// are active at that moment. Only a connection failure is caught; query and cast errors
        /// propagate to the caller.
        /// </summary>
        public static CStellvertreterInfos GetVertretendeById(string sKuerzel, DateTime dtBegin, DateTime dtEnd, OdbcConnection con)
        {
            var res = new CStellvertreterInfos();
            if (OpenDatabaseConnectionIfClosed(con) == false)
            {
                res.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return res;
            }
            var infos = new List<CStellvertreterInfo>();
           OdbcCommand cmd =  new OdbcCommand("", con)
            {
                CommandText = string.Format("select * from SYS_BENUTZER_STELLVERTRETER where NAME=? ")
            };
            cmd.Parameters.AddWithValue("", sKuerzel);
            // The overlap filter runs in memory, so every row for this deputy is read, including
            // past and future ones.
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // The casts assume both dates are non-NULL. A NULL would throw here and, since
                // this method has no catch, reach the caller.
                if (CHelpFunctions.DatesOverlap(dtBegin, dtEnd, (DateTime)reader["BEGINDATE"], (DateTime)reader["ENDDATE"]))
                {
                    infos.Add(new CStellvertreterInfo()
                    {
                        BeginDateTime = (DateTime)reader["BEGINDATE"],
                        Description = reader["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)reader["ENDDATE"],
                        ID = reader["ID"].ToString(),
                        KUERZEL = reader["KUERZEL"].ToString(),
                        StellvertreterIdentifier = reader["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)reader["TYP"]
                    });
                }
            }
            if (reader != null && reader.IsClosed == false)
            {
                reader.Close();
            }

            // Both name passes run after the reader is closed. Each BENUTZER deputy and each owner
            // costs one User.GetById call.
            InitializeFullname(con, infos.ToArray());
            InitializeKuerzelFullname(con, infos.ToArray());

            res.StellvertreterInfo = infos.ToArray();

            return res;
        }

        /// <summary>
        /// Applies the same filter as GetVertretendeById without the deputy condition. It reads the
        /// whole table and keeps every row whose window overlaps dtBegin–dtEnd, transitive rows
        /// included.
        /// </summary>
        public static CStellvertreterInfos GetVertretende(DateTime dtBegin, DateTime dtEnd, OdbcConnection con)
        {
            var res = new CStellvertreterInfos();
            if (OpenDatabaseConnectionIfClosed(con) == false)
            {
                res.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return res;
            }

            var infos = new List<CStellvertreterInfo>();
            OdbcCommand cmd = new OdbcCommand("", con)
            {
                CommandText = string.Format("select * from SYS_BENUTZER_STELLVERTRETER")
            };
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                if (CHelpFunctions.DatesOverlap(dtBegin, dtEnd, (DateTime)reader["BEGINDATE"], (DateTime)reader["ENDDATE"]))
                {
                    infos.Add(new CStellvertreterInfo()
                    {
                        BeginDateTime = (DateTime)reader["BEGINDATE"],
                        Description = reader["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)reader["ENDDATE"],
                        ID = reader["ID"].ToString(),
                        KUERZEL = reader["KUERZEL"].ToString(),
                        StellvertreterIdentifier = reader["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)reader["TYP"]
                    });
                }
            }
            if (reader != null && reader.IsClosed == false)
            {
                reader.Close();
            }
            InitializeFullname(con, infos.ToArray());
            InitializeKuerzelFullname(con, infos.ToArray());

            res.StellvertreterInfo = infos.ToArray();

            return res;
        }

        /// <summary>
        /// Returns the entries owned by sKuerzel, whatever their TRANSITIV value, that are active
        /// at this instant. dtNow is taken once so that every row is tested against the same
        /// moment. The method doesn't open the connection itself, so callers must pass an open one.
        /// Any failure yields only a generic Error.
        /// </summary>
        public static CStellvertreterInfos GetActivById(string sKuerzel, OdbcConnection con)
        {
            DateTime dtNow = DateTime.Now;
            CStellvertreterInfos stellvertreterInfos = new CStellvertreterInfos();
            List<CStellvertreterInfo> infos = new List<CStellvertreterInfo>();
            try
            {
                OdbcCommand oCmd = new OdbcCommand("", con);
                oCmd.CommandText = string.Format("select * from SYS_BENUTZER_STELLVERTRETER where KUERZEL=?");
                oCmd.Parameters.AddWithValue("", sKuerzel);
                OdbcDataReader oRead = oCmd.ExecuteReader();
                List<CStellvertreterInfo> allInfos_VonBisDatum = new List<CStellvertreterInfo>();
                while (oRead.Read())
                {
                    allInfos_VonBisDatum.Add(new CStellvertreterInfo()
                    {
                        BeginDateTime = (DateTime)oRead["BEGINDATE"],
                        Description = oRead["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)oRead["ENDDATE"],
                        ID = oRead["ID"].ToString(),
                        KUERZEL = oRead["KUERZEL"].ToString(),
                        StellvertreterIdentifier = oRead["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)oRead["TYP"]
                    });
                }
                if (oRead != null && oRead.IsClosed == false)
                {
                    oRead.Close();
                }

                foreach (CStellvertreterInfo info in allInfos_VonBisDatum)
                {
                    // Testing the window dtNow–dtNow asks whether the moment lies inside the
                    // entry. The .Value reads cannot hit null, because the casts above set both
                    // dates on every item.
                    if (CHelpFunctions.DatesOverlap(dtNow, dtNow, info.BeginDateTime.Value, info.EndDateTime.Value))
                    {
                        infos.Add(info);
                    }
                }

                InitializeFullname(con, infos.ToArray());
                // This pass gets the unfiltered list. The filtered entries are the same objects,
                // so they receive their KuerzelFullname too.
                InitializeKuerzelFullname(con, allInfos_VonBisDatum.ToArray());
            }
            catch (Exception)
            {
                // The exception itself is dropped, and StellvertreterInfo is not assigned on this
                // path.
                stellvertreterInfos.Error = new CManageError("Fehler beim Abfragen des Datensatzes");
                return stellvertreterInfos;
            }

            stellvertreterInfos.StellvertreterInfo = infos.ToArray();

            return stellvertreterInfos;
        }

        #endregion Read

        #region Delete

        /// <summary>
        /// Deletes by ID and reports a missing row as an error. On success it still returns a
        /// CManageError built with the parameterless constructor rather than null, unlike Update.
        /// Errors during execution propagate to the caller.
        /// </summary>
        public static CManageError Delete(string sID, OdbcConnection con)
        {
            CManageError error = new CManageError();
            if (OpenDatabaseConnectionIfClosed(con) == false)
            {
                error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return error;
            }
            OdbcCommand oCmd = new OdbcCommand("", con);

            oCmd.CommandText = "DELETE FROM SYS_BENUTZER_STELLVERTRETER WHERE ID=?";
            oCmd.Parameters.AddWithValue("", sID);
            // Zero affected rows means no entry had this ID.
            if (oCmd.ExecuteNonQuery() == 0)
            {
                error = new CManageError("Fehler beim Löschen des Datensatzes.");
            }
            return error;
        }

        #endregion Delete

        #region Update

        /// <summary>
        /// Stops early if another row with the same KUERZEL, NAME and dates already exists with
        /// TRANSITIV 0. The row being updated is not counted.
        /// </summary>
        public static CManageError Update(CStellvertreterInfo svi, OdbcConnection con)
        {
            // For callers of this method, null means success.
            CManageError error = null;
            if (OpenDatabaseConnectionIfClosed(con) == false)
            {
                error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return error;
            }

            // Unlike UpdateStellvertreterEntry, no deputy-right check runs on this path. Only the
            // exact-copy test guards the write.
            if (CheckEntryExists(svi, 0, con))
            {
                error = new CManageError("Es existiert bereits eine exakte Kopie dieser Vertretung!\n Die Änderungen wurden nicht übernommen!");
                return error;
            }

            // ID and KUERZEL are passed as the identifying values, and the second array holds
            // every column written. TRANSITIV appears in neither array.
            if (false == CDbFunctions.InsertOrUpdateTable("SYS_BENUTZER_STELLVERTRETER", new CDbFunctions.SQL_PARA[]
            {
                //WERTE DIE DAS UPDATE/INSERT IDENTIFIZIEREN    
                new CDbFunctions.SQL_PARA("ID", svi.ID, false),
                    //Kürzel
                    new CDbFunctions.SQL_PARA("KUERZEL", svi.KUERZEL, false)
            }, new CDbFunctions.SQL_PARA[]
            {
                new CDbFunctions.SQL_PARA("ID", svi.ID, false),
                    //Kürzel
                    new CDbFunctions.SQL_PARA("KUERZEL", svi.KUERZEL, false),
                    //Beschreibung
                    new CDbFunctions.SQL_PARA("DESCRIPTION", svi.Description, false),
                    //Stellvertreter Typ (Benutzer oder Gruppe) 
                    new CDbFunctions.SQL_PARA("TYP", (int)svi.StellvertreterTyp, false),
                    //Gruppenname  
                    new CDbFunctions.SQL_PARA("NAME", svi.StellvertreterIdentifier, false),
                    //BEGINDATE
                    new CDbFunctions.SQL_PARA("BEGINDATE", svi.BeginDateTime, false),
                    //ENDDATE
                    new CDbFunctions.SQL_PARA("ENDDATE", svi.EndDateTime, false)
            }, con))
            {
                // The error is kept, but the method carries on and still fills both names before
                // returning it.
                error = new CManageError("Problem beim aktualisieren des Datensatzes.");
            }


            InitializeFullname(con, new CStellvertreterInfo[] { svi });
            InitializeKuerzelFullname(con, new CStellvertreterInfo[] { svi });

            return error;
        }

        #endregion Update

        #region Helpers


        /// <summary>
        /// Maps the history action texts to WorkflowAction and forwards to the enum overload.
        /// Matching is exact, including any leading space. " zur Bearbeitung ausgecheckt." gives
        /// CheckOut and "zurückgestellt." without a space gives PostBack. Any other text, such as "
        /// zurückgestellt." with a space, keeps the Redirect default.
        /// </summary>
        public static string GetWorkflowHistoryEntryString(string sEditor, string sKennungItem, string sAn, string sAction, OdbcConnection con, DBType dbType)
        {
            WorkflowAction act = WorkflowAction.Redirect;
            switch (sAction)
            {
                case " zur Bearbeitung ausgecheckt.":
                    act = WorkflowAction.CheckOut;
                    break;
                case "zurückgestellt.":
                    act = WorkflowAction.PostBack;
                    break;
                case " weitergeleitet.":
                    act = WorkflowAction.Redirect;
                    break;
            }


            return GetWorkflowHistoryEntryString(sEditor, sKennungItem, sAn, act, con, dbType);
        }
        /// <summary>
        /// Builds only the deputy phrase of a history entry, or an empty string when the editor
        /// acted in their own right. A "G:" prefix marks sKennungItem as a group; anything else is
        /// treated as a user kürzel. For a group it tries three cases in order. First, the group
        /// itself is deputy in an entry active now. Second, the editor is deputy in an entry active
        /// now. Third, the editor belongs to a group that deputizes for a member of the target
        /// group.
        /// </summary>
        public static string GetWorkflowHistoryStellvertreterPart(string sEditor, string sKennungItem, OdbcConnection con, DBType dbType)
        {
            string sHistoryEntry = string.Empty;

            if (sKennungItem.StartsWith("G:"))
            {
                // Stays false, and the result stays empty, when the editor belongs to the
                // addressed group. Otherwise the first deputy case that matches sets it and skips
                // the later ones.
                bool bAchtungBearbeitungInStellvertretung = false;
                //Es wurde an eine Gruppe gesendet.
                if (Gruppe.IsUserInGroup(sEditor, sKennungItem.Replace("G:", ""), con).Result == false)
                {
                    //direkte Stellvertretung über eine Gruppe?
                    var vertretungenKennungItemGroup = CStellvertreter.GetVertretendeById(sKennungItem.Replace("G:", ""), DateTime.Now, DateTime.Now, con);
                    // Any entry naming the group as deputy and active now counts. The phrase then
                    // names the group and the editor.
                    if (vertretungenKennungItemGroup.StellvertreterInfo.Length > 0)
                    {
                        var user = User.GetById(sEditor, con);
                        sHistoryEntry = string.Format(" in Stellvertretung von {0} an {1}", sKennungItem.Replace("G:", ""), user.CombinedUserString);
                        bAchtungBearbeitungInStellvertretung = true;
                    }

                    if (bAchtungBearbeitungInStellvertretung == false)
                    {
                        //direkte Stellvertretung über eine Gruppe?
                        var vertretungenKennungItemUser = CStellvertreter.GetVertretendeById(sEditor, DateTime.Now, DateTime.Now, con);
                        // Collects the owners the editor stands in for who are members of the
                        // addressed group. Owners outside the group are left out of the list.
                        List<string> Vertretung = new List<string>();
                        foreach (CStellvertreterInfo stellvertreterInfo in vertretungenKennungItemUser.StellvertreterInfo)
                        {
                            var groupExists = Gruppe.IsUserInGroup(stellvertreterInfo.KUERZEL, sKennungItem.Replace("G:", ""), con);
                            if (groupExists != null && groupExists.Error == null && groupExists.Result == true)
                            {
                                Vertretung.Add(stellvertreterInfo.KuerzelFullname);
                            }
                        }

                        // The phrase is written whenever the editor has any active entry. If none
                        // of those owners is in the group, the joined list is empty.
                        if (vertretungenKennungItemUser.StellvertreterInfo.Length > 0)
                        {
                            var user = User.GetById(sEditor, con);
                            sHistoryEntry = string.Format(" in Stellvertretung von {0}", string.Join(",", Vertretung));
                            bAchtungBearbeitungInStellvertretung = true;
                        }
                        else if (vertretungenKennungItemUser.StellvertreterInfo.Length == 0)
                        {
                        // Indirect case: finds a member of the target group whose TYP 2 entry,
                        // active now, names a group that contains the editor. The two query
                        // variants differ only in the current-time function, GETDATE() for SQL
                        // Server and now() otherwise. So this test uses the database clock, while
                        // the earlier tests use DateTime.Now.
                        OdbcCommand oCmd = new OdbcCommand("", con);
                        //indirekte Stellvertretung über eine Gruppe?
                        //get all users for the group the user has sent
                        if (dbType == DBType.MSSQL)
                        {
                            oCmd.CommandText =
                                @"select SYS_BENUTZER_STELLVERTRETER.NAME, SYS_BENUTZER_STELLVERTRETER.KUERZEL,  SYS_BENUTZER_STELLVERTRETER.BEGINDATE,  SYS_BENUTZER_STELLVERTRETER.ENDDATE from GRPBEN as ALLE_BENUTZER_IN_EINGELADENE_GRUPPE
left join SYS_BENUTZER_STELLVERTRETER on ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.BENKUERZEL = SYS_BENUTZER_STELLVERTRETER.KUERZEL
left join GRPBEN as GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST on GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.GRPNAME = SYS_BENUTZER_STELLVERTRETER.NAME 
where ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.GRPNAME=?  and GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.BENKUERZEL=? and SYS_BENUTZER_STELLVERTRETER.TYP=2 and (SYS_BENUTZER_STELLVERTRETER.BEGINDATE <= GETDATE() and SYS_BENUTZER_STELLVERTRETER.ENDDATE >= GETDATE())";
                        }
                        else
                        {
                            oCmd.CommandText =
                                @"select SYS_BENUTZER_STELLVERTRETER.NAME, SYS_BENUTZER_STELLVERTRETER.KUERZEL,  SYS_BENUTZER_STELLVERTRETER.BEGINDATE,  SYS_BENUTZER_STELLVERTRETER.ENDDATE from GRPBEN as ALLE_BENUTZER_IN_EINGELADENE_GRUPPE
left join SYS_BENUTZER_STELLVERTRETER on ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.BENKUERZEL = SYS_BENUTZER_STELLVERTRETER.KUERZEL
left join GRPBEN as GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST on GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.GRPNAME = SYS_BENUTZER_STELLVERTRETER.NAME 
where ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.GRPNAME=?  and GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.BENKUERZEL=? and SYS_BENUTZER_STELLVERTRETER.TYP=2 and (SYS_BENUTZER_STELLVERTRETER.BEGINDATE <= now() and SYS_BENUTZER_STELLVERTRETER.ENDDATE >= now())";
                        }
                        // Placeholders bind in order: the addressed group name first, then the
                        // editor's kürzel.
                        oCmd.Parameters.AddWithValue("", sKennungItem.Replace("G:", ""));
                        oCmd.Parameters.AddWithValue("", sEditor);
                        string nameOfGroup = string.Empty, kuerzelOfGroupUser = string.Empty;

                        using (var reader = oCmd.ExecuteReader() ?? null)
                        {
                            // Only the first matching row is used. With several matches, the
                            // choice depends on the order in which the database returns rows.
                            if (reader.Read() == true)
                            {
                                bAchtungBearbeitungInStellvertretung = true;
                                nameOfGroup = reader["NAME"].ToString();
                                kuerzelOfGroupUser = reader["KUERZEL"].ToString();
                            }
                        }


                        // userKuerzel holds the owner found by the query, shown as the one being
                        // stood in for.
                        if (bAchtungBearbeitungInStellvertretung == true)
                        {
                            var user = User.GetById(sEditor, con);
                            var userKuerzel = User.GetById(kuerzelOfGroupUser, con);
                            sHistoryEntry = string.Format(" als Mitglied der Gruppe {0} in Stellvertretung von {1}", nameOfGroup, userKuerzel.CombinedUserString);
                        }
                    }

                    }
                }

            }
            else
            {
                //Es wurde an einen Benuzter gesendet
                var Bearbueiter = GetActivById(sKennungItem, con);
                // sKennungItem is the owner here, so every returned entry has it as KUERZEL. The
                // condition therefore asks whether the addressed user has an active deputy entry
                // and someone other than that user edited. Only the first active entry is named.
                if (Bearbueiter.Error == null && Bearbueiter.StellvertreterInfo.Length > 0 &&
                    sEditor != Bearbueiter.StellvertreterInfo[0].KUERZEL)
                {
                    sHistoryEntry = string.Format(" in Stellvertretung von {0}", Bearbueiter.StellvertreterInfo[0].KuerzelFullname);
                }
            }

            return sHistoryEntry;
        }



        /// <summary>
        /// Builds the full history sentence for one workflow action. It names who (sEditor) did it,
        /// on whose behalf when acting as deputy, to whom (sAn) for redirects, and the action text.
        /// sKennungItem is the addressee the item was sent to: "G:" marks a group, "E:" an external
        /// user, and anything else a user kürzel. sKennungItem must not be null, and neither may
        /// sAn on the user path, since StartsWith is called on both.
        /// </summary>
        public static string GetWorkflowHistoryEntryString(string sEditor, string sKennungItem, string sAn, WorkflowAction action, OdbcConnection con, DBType dbType)
        {
            string sHistoryEntry = string.Empty;
            string sActionForHistoryTexxt = "";
            // Any action other than these three leaves the action text empty.
            if (action == WorkflowAction.CheckOut)
                sActionForHistoryTexxt = "zur Bearbeitung ausgecheckt.";
            else if (action == WorkflowAction.PostBack)
                sActionForHistoryTexxt = "zurückgestellt.";
            else if (action == WorkflowAction.Redirect)
                sActionForHistoryTexxt = "weitergeleitet.";

            if (sKennungItem.StartsWith("G:"))
            {
                // Set when one of the deputy cases applies. If it stays false, the plain sentence
                // after this block is used, which also covers an editor who belongs to the
                // addressed group.
                bool bAchtungBearbeitungInStellvertretung = false;
                //Es wurde an eine Gruppe gesendet.
                if (Gruppe.IsUserInGroup(sEditor, sKennungItem.Replace("G:", ""), con).Result == false)
                {
                    //direkte Stellvertretung über eine Gruppe?
                    var vertretungenKennungItemGroup = CStellvertreter.GetVertretendeById(sKennungItem.Replace("G:", ""),DateTime.Now, DateTime.Now, con);
                    // Group-as-deputy case. sAn is inserted exactly as given, without a name
                    // lookup or removal of a "G:" prefix.
                    if (vertretungenKennungItemGroup.StellvertreterInfo.Length > 0)
                    {
                        var user = User.GetById(sEditor, con);
                        sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} an {2} {3}", user.CombinedUserString, sKennungItem.Replace("G:", ""), sAn, sActionForHistoryTexxt);
                        bAchtungBearbeitungInStellvertretung = true;
                    }

                    if (bAchtungBearbeitungInStellvertretung == false)
                    {
                        //direkte Stellvertretung über eine Gruppe?
                        var vertretungenKennungItemUser = CStellvertreter.GetVertretendeById(sEditor, DateTime.Now, DateTime.Now, con);
                        // Holds the owners the editor currently stands in for, kept only if they
                        // belong to the addressed group.
                        List<string> Vertretung = new List<string>();
                        foreach (CStellvertreterInfo stellvertreterInfo in vertretungenKennungItemUser.StellvertreterInfo)
                        {
                            var groupExists = Gruppe.IsUserInGroup(stellvertreterInfo.KUERZEL, sKennungItem.Replace("G:", ""), con);
                            if (groupExists != null && groupExists.Error == null && groupExists.Result == true)
                            {
                                Vertretung.Add(stellvertreterInfo.KuerzelFullname);
                            }
                        }

                        // Taken whenever the editor has any active entry, so the list of owners in
                        // the sentence can be empty.
                        if (vertretungenKennungItemUser.StellvertreterInfo.Length > 0)
                        {
                            var user = User.GetById(sEditor, con);
                            // Check-out and post-back have no recipient, so sAn is left out. For
                            // redirects, a "G:" recipient is shown without its prefix, and a user
                            // recipient by combined name when found or as the raw value otherwise.
                            if (action == WorkflowAction.CheckOut || action == WorkflowAction.PostBack)
                            {
                                sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} {2}", user.CombinedUserString, string.Join(",", Vertretung), sActionForHistoryTexxt);
                            }
                            else if(sAn.StartsWith("G:"))
                            {
                                sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} an {2} {3}", user.CombinedUserString, string.Join(",", Vertretung), sAn.Replace("G:", ""), sActionForHistoryTexxt);
                            }
                            else
                            {
                            var userWhoShallReceive = User.GetById(sAn, con);
                            if (userWhoShallReceive != null && userWhoShallReceive.Error == null)
                            {
                                sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} an {2} {3}", user.CombinedUserString, string.Join(",", Vertretung), userWhoShallReceive.CombinedUserString.Replace("G:", ""), sActionForHistoryTexxt);
                            }
                            else
                            {
                                sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} an {2} {3}", user.CombinedUserString, string.Join(",", Vertretung), sAn, sActionForHistoryTexxt);
                            }
                            }
                            bAchtungBearbeitungInStellvertretung = true;
                        }
                        else if (vertretungenKennungItemUser.StellvertreterInfo.Length == 0)
                        {
                            // Indirect case through group deputyship. It uses the same query as
                            // GetWorkflowHistoryStellvertreterPart, with the current time taken
                            // from the database.
                            OdbcCommand oCmd = new OdbcCommand("", con);
                            //indirekte Stellvertretung über eine Gruppe?
                            //get all users for the group the user has sent
                            if (dbType == DBType.MSSQL)
                            {
                                oCmd.CommandText = 
$@"select SYS_BENUTZER_STELLVERTRETER.NAME, SYS_BENUTZER_STELLVERTRETER.KUERZEL,  SYS_BENUTZER_STELLVERTRETER.BEGINDATE,  SYS_BENUTZER_STELLVERTRETER.ENDDATE from GRPBEN as ALLE_BENUTZER_IN_EINGELADENE_GRUPPE
left join SYS_BENUTZER_STELLVERTRETER on ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.BENKUERZEL = SYS_BENUTZER_STELLVERTRETER.KUERZEL
left join GRPBEN as GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST on GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.GRPNAME = SYS_BENUTZER_STELLVERTRETER.NAME 
where ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.GRPNAME=?  and GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.BENKUERZEL=? and SYS_BENUTZER_STELLVERTRETER.TYP=2 and (SYS_BENUTZER_STELLVERTRETER.BEGINDATE <= GETDATE() and SYS_BENUTZER_STELLVERTRETER.ENDDATE >= GETDATE())";
                            }
                            else
                            {
                                oCmd.CommandText =
                                $@"select SYS_BENUTZER_STELLVERTRETER.NAME, SYS_BENUTZER_STELLVERTRETER.KUERZEL,  SYS_BENUTZER_STELLVERTRETER.BEGINDATE,  SYS_BENUTZER_STELLVERTRETER.ENDDATE from GRPBEN as ALLE_BENUTZER_IN_EINGELADENE_GRUPPE
left join SYS_BENUTZER_STELLVERTRETER on ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.BENKUERZEL = SYS_BENUTZER_STELLVERTRETER.KUERZEL
left join GRPBEN as GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST on GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.GRPNAME = SYS_BENUTZER_STELLVERTRETER.NAME 
where ALLE_BENUTZER_IN_EINGELADENE_GRUPPE.GRPNAME=?  and GRUPPEN_IN_DENEN_STELLVETRETER_VORHANDEN_IST.BENKUERZEL=? and SYS_BENUTZER_STELLVERTRETER.TYP=2 and (SYS_BENUTZER_STELLVERTRETER.BEGINDATE <= now() and SYS_BENUTZER_STELLVERTRETER.ENDDATE >= now())";
                            }
                            oCmd.Parameters.AddWithValue("", sKennungItem.Replace("G:", ""));
                            oCmd.Parameters.AddWithValue("", sEditor);
                            string nameOfGroup = string.Empty, kuerzelOfGroupUser = string.Empty;

                            using (var reader = oCmd.ExecuteReader() ?? null)
                            {
                                // Only the first row counts. Its NAME is the deputy group and its
                                // KUERZEL is the group member being stood in for.
                                if (reader.Read() == true)
                                {
                                    bAchtungBearbeitungInStellvertretung = true;
                                    nameOfGroup = reader["NAME"].ToString();
                                    kuerzelOfGroupUser = reader["KUERZEL"].ToString();
                                }
                            }


                            if (bAchtungBearbeitungInStellvertretung == true)
                            {
                                var aktuellBearbeitenderUser = User.GetById(sEditor, con);
                                // Holds the user record of the owner KUERZEL returned by the
                                // query.
                                var nameDerGruppe = User.GetById(kuerzelOfGroupUser, con);
                                if(action == WorkflowAction.Redirect)
                                {
                                    //sAn kann sowohl user als auch gruppe sein
                                    string sAnToAdd = "";
                                    if (sAn.StartsWith("G:"))
                                    {
                                        sAnToAdd = sAn.Replace("G:", "");
                                    }
                                    else
                                    {
                                        var userWhoShallReceive = User.GetById(sAn, con);
                                        if (userWhoShallReceive != null && userWhoShallReceive.Error == null)
                                        {
                                            sAnToAdd = userWhoShallReceive.CombinedUserString;
                                        }
                                        else
                                        {
                                            sAnToAdd = sAn;
                                        }
                                    }
                                    sHistoryEntry = string.Format("Workflow wurde von {0} als Mitglied der Gruppe {1} in Stellvertretung von {2} an {3} {4}", aktuellBearbeitenderUser.CombinedUserString, nameOfGroup, nameDerGruppe.CombinedUserString, sAnToAdd, sActionForHistoryTexxt);
                                }
                                else
                                {
                                    sHistoryEntry = string.Format("Workflow wurde von {0} als Mitglied der Gruppe {1} in Stellvertretung von {2} {3}", aktuellBearbeitenderUser.CombinedUserString, nameOfGroup, nameDerGruppe.CombinedUserString, sActionForHistoryTexxt);
                                }
                                
                            }
                        }
                    }

                }

                // Plain sentence, used when no deputy case matched.
                if (bAchtungBearbeitungInStellvertretung == false)
                {
                    //achtung -> kann ebenso der ursprünglich eingeladene user sein der selbst bearbeitet. Daher achtung !
                    var user = User.GetById(sEditor, con);
                    if (action == WorkflowAction.CheckOut || action == WorkflowAction.PostBack)
                    {
                        sHistoryEntry = string.Format("Workflow wurde von {0} {1}", user.CombinedUserString, sActionForHistoryTexxt);
                    } 
                    else if (string.IsNullOrEmpty(sAn))
                    {
                        // With no explicit recipient, the addressee in sKennungItem is shown
                        // instead.
                        string sKennungItemToShow = "";
                        if (sKennungItem.StartsWith("G:"))
                        {
                            sKennungItemToShow = sKennungItem.Replace("G:", "");
                        }
                        else
                        {
                            var userWhoShallReceive = User.GetById(sKennungItem, con);
                            if (userWhoShallReceive != null && userWhoShallReceive.Error == null)
                            {
                                sKennungItemToShow = userWhoShallReceive.CombinedUserString;
                            }
                            else
                            {
                                sKennungItemToShow = sAn;
                            }
                        }
                        sHistoryEntry = string.Format("Workflow wurde von {0} an {1} {2}", user.CombinedUserString, sKennungItemToShow, sActionForHistoryTexxt);
                    }
                    else
                    {
                        // A "G:" recipient is shown without its prefix. A user recipient is shown
                        // by combined name, or as the raw value when the lookup reports an error.
                        string sAnToAdd = "";
                        if (sAn.StartsWith("G:")) {
                            sAnToAdd = sAn.Replace("G:", "");
                        } else
                        {
                            var userWhoShallReceive = User.GetById(sAn, con);
                            if (userWhoShallReceive != null && userWhoShallReceive.Error == null)
                            {
                                sAnToAdd = userWhoShallReceive.CombinedUserString;
                            } else
                            {
                                sAnToAdd = sAn;
                            }   
                        }


                        sHistoryEntry = string.Format("Workflow wurde von {0} an {1} {2}", user.CombinedUserString, sAnToAdd, sActionForHistoryTexxt);
                    }
                }

            }
            else if (sKennungItem.StartsWith("E:") == true && action == WorkflowAction.CheckOut)
            {
                // Reached only for "E:" with CheckOut; any other action on an "E:" item falls
                // through to the user branch below. Substring(2) drops the two-character prefix to
                // get the external user's ID.
                WorkflowExternUserInfo userInfo = WorkflowExternUser.GetById(sKennungItem.Substring(2), con);
                sHistoryEntry = string.Format("Workflow wurde von {0} {1}", userInfo.EXT_USERNAME, sActionForHistoryTexxt);
            }
            else//Es wurde an einen Benuzter gesendet
            {
                // Loads the active entries owned by the addressed user. If one exists and someone
                // else edits, the editor is described as standing in for that user, named by the
                // first entry's KuerzelFullname.
                var Bearbueiter = GetActivById(sKennungItem, con);
                if (Bearbueiter.Error == null && Bearbueiter.StellvertreterInfo.Length > 0 &&
                    sEditor != Bearbueiter.StellvertreterInfo[0].KUERZEL)
                {
                    var user = User.GetById(sEditor, con);
                    string sAnToAdd = "";
                    if (sAn.StartsWith("G:"))
                    {
                        sAnToAdd = sAn.Replace("G:", "");
                    }
                    else
                    {
                        var userWhoShallReceive = User.GetById(sAn, con);
                        if (userWhoShallReceive != null && userWhoShallReceive.Error == null)
                        {
                            sAnToAdd = userWhoShallReceive.CombinedUserString;
                        }
                        else
                        {
                            sAnToAdd = sAn;
                        }
                    }

                    if (action == WorkflowAction.CheckOut || action == WorkflowAction.PostBack)
                        sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} {2}", user.CombinedUserString, Bearbueiter.StellvertreterInfo[0].KuerzelFullname, sActionForHistoryTexxt);
                    else
                        sHistoryEntry = string.Format("Workflow wurde von {0} in Stellvertretung von {1} an {2} {3}", user.CombinedUserString, Bearbueiter.StellvertreterInfo[0].KuerzelFullname, sAnToAdd, sActionForHistoryTexxt);
                } else
                {
                    // No deputy case applies. Check-out and post-back leave out the recipient,
                    // while redirects name it, stripping a "G:" prefix or resolving a user kürzel.
                    var user = User.GetById(sEditor, con);
                    if (sAn.StartsWith("G:"))
                    {
                        if (action == WorkflowAction.CheckOut || action == WorkflowAction.PostBack)
                            sHistoryEntry = string.Format("Workflow wurde von {0} {1}", user.CombinedUserString, sActionForHistoryTexxt);
                        else
                            sHistoryEntry = string.Format("Workflow wurde von {0} an {1} {2}", user.CombinedUserString, sAn.Replace("G:", ""), sActionForHistoryTexxt);
                    }
                    else
                    {
                        var userWhoShallReceive = User.GetById(sAn, con);
                        if (userWhoShallReceive != null && userWhoShallReceive.Error == null)
                        {
                            if (action == WorkflowAction.CheckOut || action == WorkflowAction.PostBack)
                                sHistoryEntry = string.Format("Workflow wurde von {0} {1}", user.CombinedUserString, sActionForHistoryTexxt); 
                            else
                            sHistoryEntry = string.Format("Workflow wurde von {0} an {1} {2}", user.CombinedUserString, userWhoShallReceive.CombinedUserString, sActionForHistoryTexxt);
                        }
                        else
                        {
                            if (action == WorkflowAction.CheckOut || action == WorkflowAction.PostBack)
                                sHistoryEntry = string.Format("Workflow wurde von {0} {1}", user.CombinedUserString, sActionForHistoryTexxt);
                            else
                                sHistoryEntry = string.Format("Workflow wurde von {0} an {1} {2}", user.CombinedUserString, sKennungItem, sActionForHistoryTexxt);

                        }
                    }
                    }
                    
            }

            return sHistoryEntry;
        }

        /// <summary>
        /// Loads every entry owned by sKuerzel, chain rows included, through the NULL-tolerant
        /// BuildStellvertreterInfoFromReader. It then fills both display names with lookups per
        /// entry. On success Result is true and the array may be empty. On failure Result is false,
        /// Error holds the full exception text and the array is null. CheckDateOverlap depends on
        /// this contract.
        /// </summary>
        public static BoolResult GetStellvertreterForUser(string sKuerzel, out CStellvertreterInfo[] arrStellvertreter, 
                                                          OdbcConnection odbcCon)
        {    
            arrStellvertreter   = null;
        BoolResult boolRes  = new BoolResult();
        boolRes.Error       = null;
        boolRes.Result      = true;
        List<CStellvertreterInfo> lStellvertreterInfos  = new List<CStellvertreterInfo>();

            try
            {
            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();
            
            OdbcCommand odbcCmd             = new OdbcCommand("SELECT * FROM SYS_BENUTZER_STELLVERTRETER WHERE KUERZEL=?", odbcCon);
                        // The parameter name is only a label, because ODBC binds "?" placeholders
                        // by position.
                        odbcCmd.Parameters.AddWithValue("KUERZEL", sKuerzel);

                using (OdbcDataReader odbcReader  = odbcCmd.ExecuteReader())
                {
                while (odbcReader.Read()) 
                {
                    CStellvertreterInfo stellvertreterInfo = new CStellvertreterInfo();
                    BuildStellvertreterInfoFromReader(odbcReader, stellvertreterInfo);
                    lStellvertreterInfos.Add(stellvertreterInfo);
                }
            }

            arrStellvertreter = lStellvertreterInfos.ToArray();
            // Names are resolved after the reader's using block ends, so the lookups don't run
            // while the reader is open.
            foreach (CStellvertreterInfo currStellvertreterInfo in arrStellvertreter)
            {
                currStellvertreterInfo.StellvertreterFullname = GetStellvertreterFullName(currStellvertreterInfo.StellvertreterIdentifier, currStellvertreterInfo.StellvertreterTyp, odbcCon);
                currStellvertreterInfo.KuerzelFullname        = GetKuerzelFullName(currStellvertreterInfo.KUERZEL, odbcCon);
            }

            }
            catch(Exception exDB)
            {
                boolRes.Error   = new CManageError (exDB.ToString());
                boolRes.Result  = false;
                // The out array is reset to null on failure, so callers must check Result before
                // iterating it.
                arrStellvertreter = null;
            }

            return boolRes;
        }

        /// <summary>
        /// Returns the entry with this ID, null when no row matches, or a fresh info carrying only
        /// Error when anything throws. CreateOrUpdateStellvertreterEntry tells these three outcomes
        /// apart.
        /// </summary>
        public static CStellvertreterInfo GetStellvertreterByID(string sID, 
                                                                OdbcConnection odbcCon)
        {
            CStellvertreterInfo stellvertreterInfo = null;
        try
        {
            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();
        
            OdbcCommand odbcCmd = new OdbcCommand("SELECT * FROM SYS_BENUTZER_STELLVERTRETER WHERE ID=?", odbcCon);
                        odbcCmd.Parameters.AddWithValue("ID", sID);

            using (OdbcDataReader odbcReader  = odbcCmd.ExecuteReader())
            {
            while (odbcReader.Read()) 
            {
                stellvertreterInfo = new CStellvertreterInfo();
                BuildStellvertreterInfoFromReader(odbcReader, stellvertreterInfo);
                
                stellvertreterInfo.StellvertreterFullname = GetStellvertreterFullName(stellvertreterInfo.StellvertreterIdentifier, stellvertreterInfo.StellvertreterTyp, odbcCon);
                // The name is resolved from KUERZEL here, as GetStellvertreterForUser does for
                // the same field.
                stellvertreterInfo.KuerzelFullname        = GetKuerzelFullName(stellvertreterInfo.KUERZEL, odbcCon);
                
                // Only the first row is used, even if several rows share the ID.
                break;
            }
            }

            }
            catch(Exception exDB)
            {
                // Any exception, including one from a name lookup, replaces the partly built info
                // with one that carries only Error.
                stellvertreterInfo = new CStellvertreterInfo();
                stellvertreterInfo.Error   = new CManageError (exDB.ToString());
            }

            return stellvertreterInfo;
        
        }

        /// <summary>
        /// Inserts one entered row (TRANSITIV 0) after the deputy-right check. Unlike Create, it
        /// does no exact-copy, overlap or self-deputy check itself. A refusal from the right check
        /// is returned as is, with Result false.
        /// </summary>
        public static BoolResult CreateStellvertreterEntry(CStellvertreterInfo stellvertreterInfo,
                                                           OdbcConnection      odbcCon)
        {
        BoolResult boolRes  = new BoolResult();
        boolRes.Error       = null;
        boolRes.Result      = true;

            try
            {
            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();

            var rightCheck = CheckUserGroupHasRightForDeputy(stellvertreterInfo, odbcCon);
            if (rightCheck.Error != null)
            {
                return rightCheck;
            }

                OdbcCommand odbcCmd = new OdbcCommand("INSERT INTO SYS_BENUTZER_STELLVERTRETER (ID, KUERZEL, DESCRIPTION, TYP, NAME, BEGINDATE, ENDDATE, TRANSITIV) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", odbcCon);
                            odbcCmd.Parameters.AddWithValue("ID",stellvertreterInfo.ID);
                            odbcCmd.Parameters.AddWithValue("KUERZEL",stellvertreterInfo.KUERZEL);
                            odbcCmd.Parameters.AddWithValue("DESCRIPTION",stellvertreterInfo.Description);
                            odbcCmd.Parameters.AddWithValue("TYP",(int)stellvertreterInfo.StellvertreterTyp);
                            odbcCmd.Parameters.AddWithValue("NAME",stellvertreterInfo.StellvertreterIdentifier);
                            odbcCmd.Parameters.AddWithValue("BEGINDATE",stellvertreterInfo.BeginDateTime);
                            odbcCmd.Parameters.AddWithValue("ENDDATE",stellvertreterInfo.EndDateTime);
                            odbcCmd.Parameters.AddWithValue("TRANSITIV", 0);
                            // The affected-row count isn't checked; only an exception marks
                            // failure.
                            odbcCmd.ExecuteNonQuery();
            
            }
            catch(Exception exDB)
            {
                boolRes.Error   = new CManageError (exDB.ToString());
                boolRes.Result  = false;
            }

            return boolRes;
        
        }

        /// <summary>
        /// Callers test Error, not Result. The only refusals set Error with Result false, and every
        /// other path ends with Result true. For a user deputy with CAN_WORK_AS_DEPUTY 0 the entry
        /// is refused. With any other flag value, or when the lookup returns an error, it passes. A
        /// type other than BENUTZER or GRUPPE always passes.
        /// </summary>
        private static BoolResult CheckUserGroupHasRightForDeputy(CStellvertreterInfo svi, OdbcConnection con)
        {
            BoolResult boolRes = new BoolResult();
            boolRes.Error = null;
            boolRes.Result = false;

            switch (svi.StellvertreterTyp)
            {
                case StellvertreterTypes.BENUTZER:
                    UserInfo user = User.GetById(svi.StellvertreterIdentifier, con);
                    if(user.Error == null && user.CAN_WORK_AS_DEPUTY == 0)
                    {
                        boolRes.Result = false;
                        boolRes.Error = new CManageError("Der Benutzer hat nicht das Recht als Stellvertreter zu agieren.");
                        return boolRes;
                    }
                    break;
                case StellvertreterTypes.GRUPPE:
                    GruppenInfo group = Gruppe.GetByName(svi.StellvertreterIdentifier, con, false);
                    if(group.Error == null && group.CAN_WORK_AS_DEPUTY == 0)
                    {
                        boolRes.Result = false;
                        boolRes.Error = new CManageError("Die Gruppe hat nicht das Recht als Stellvertreter zu agieren.");
                        return boolRes;
                    }
                    break;
            }

            boolRes.Result = true;
            return boolRes;
        }

        /// <summary>
        /// Overwrites every column of the row with this ID after the deputy-right check, always
        /// resetting TRANSITIV to 0. No duplicate or overlap check runs here. Zero affected rows,
        /// meaning no such ID, still counts as success.
        /// </summary>
        public static BoolResult UpdateStellvertreterEntry(CStellvertreterInfo stellvertreterInfo,  OdbcConnection      odbcCon)
        {
            BoolResult boolRes = new BoolResult();
            boolRes.Error = null;
            boolRes.Result = true;

            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                    odbcCon.Open();

                var rightCheck = CheckUserGroupHasRightForDeputy(stellvertreterInfo, odbcCon);
                if (rightCheck.Error != null)
                {
                    return rightCheck;
                }

                // Parameters bind by position, so their order must follow the placeholders, with
                // ID last for the WHERE clause.
                OdbcCommand odbcCmd = new OdbcCommand("UPDATE SYS_BENUTZER_STELLVERTRETER SET KUERZEL=?, DESCRIPTION=?, TYP=?, NAME=?, BEGINDATE=?, ENDDATE=?, TRANSITIV=? WHERE ID=?", odbcCon);
                            odbcCmd.Parameters.AddWithValue("KUERZEL", stellvertreterInfo.KUERZEL);
                            odbcCmd.Parameters.AddWithValue("DESCRIPTION", stellvertreterInfo.Description);
                            odbcCmd.Parameters.AddWithValue("TYP", (int)stellvertreterInfo.StellvertreterTyp);
                            odbcCmd.Parameters.AddWithValue("NAME", stellvertreterInfo.StellvertreterIdentifier);
                            odbcCmd.Parameters.AddWithValue("BEGINDATE", stellvertreterInfo.BeginDateTime);
                            odbcCmd.Parameters.AddWithValue("ENDDATE", stellvertreterInfo.EndDateTime);
                            odbcCmd.Parameters.AddWithValue("TRANSITIV", 0);
                            odbcCmd.Parameters.AddWithValue("ID",stellvertreterInfo.ID);
                            odbcCmd.ExecuteNonQuery();
            
            }
            catch(Exception exDB)
            {
                boolRes.Error   = new CManageError (exDB.ToString());
                boolRes.Result  = false;
            }

            return boolRes;
        
        }

        /// <summary>
        /// Chooses insert or update by whether GetStellvertreterByID finds the ID, then refuses any
        /// overlap with another entry of the same owner. Example: the owner has an entry for days 1
        /// to 10. A new entry for days 10 to 20 passes, because touching ends don't count, while
        /// days 5 to 15 is refused. On success the caller's own object is returned. On failure
        /// either a fresh object or the caller's object carries Error.
        /// </summary>
        public static CStellvertreterInfo CreateOrUpdateStellvertreterEntry(CStellvertreterInfo stellvertreterInfo, 
                                                                            OdbcConnection odbcCon)
        {
        CStellvertreterInfo res;
            
        try
        {
            bool bIsExisting        = false;
            res                     = GetStellvertreterByID(stellvertreterInfo.ID, odbcCon);
            string existingStellvertreterID = string.Empty;
            // A null result (no row) and an Error result (the lookup threw) both lead to an
            // insert. Only a clean hit counts as existing, and its ID is then excluded from the
            // overlap test so an entry doesn't clash with its stored self.
            if (res != null
                &&
                res.Error == null)
                {
                    bIsExisting = true;
                    existingStellvertreterID = res.ID;
                }

            BoolResult boolRes      = CheckDateOverlap(existingStellvertreterID, stellvertreterInfo.KUERZEL, stellvertreterInfo.BeginDateTime, stellvertreterInfo.EndDateTime, odbcCon);
            // Result false with no Error means no overlap was found. Result false with Error means
            // the check itself failed.
            if (boolRes.Result == false)
            {
                if (boolRes.Error == null)
                {
                    // From here on, the caller's object is returned, with Error set if the write
                    // fails.
                    res = stellvertreterInfo;
                    if (bIsExisting == true)
                    {
                        boolRes = UpdateStellvertreterEntry(stellvertreterInfo, odbcCon);
                        if(boolRes.Result == false)
                        {
                            res.Error = boolRes.Error;
                        }
                    }
                    else
                    {
                        boolRes = CreateStellvertreterEntry(stellvertreterInfo, odbcCon);
                        if(boolRes.Result == false)
                        {
                            res.Error = boolRes.Error;
                        }
                    }
                }
                else
                {
                    res = new CStellvertreterInfo();
                    res.Error = boolRes.Error;
                }
            }
            else
            {
                // Result true means an overlap was found, so nothing is written.
                res = new CStellvertreterInfo();
                res.Error = new CManageError("Die Zeiträume überschneiden sich. Bitte wählen Sie einen anderen Zeitraum.");
            }                                                          
        }
        catch(Exception exDB)
        {
            res = new CStellvertreterInfo();
            res.Error = new CManageError(exDB.ToString());
        }

        return res;
        }

        /// <summary>
        /// Result true means an overlap exists, which is the opposite of a pass. Compares the new
        /// window with every entry owned by sKuerzel, transitive rows included, skipping the entry
        /// whose ID is sID when sID is not empty. A failed load returns the loader's own result,
        /// with Result false and Error set.
        /// </summary>
        private static BoolResult CheckDateOverlap(string sID, string sKuerzel, 
                                                   DateTime? newBeginDate, DateTime? newEndDate, 
                                                   OdbcConnection odbcCon)
        {
        BoolResult boolRes  = new BoolResult();
        boolRes.Error       = null;
        boolRes.Result      = false;

        try
        { 
            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();

            CStellvertreterInfo[] arrStellvertreter = null;

            BoolResult boolResGetStellvertreterForUser = GetStellvertreterForUser(sKuerzel, out arrStellvertreter, odbcCon);
            if (boolResGetStellvertreterForUser.Result == false)
            {
                boolRes = boolResGetStellvertreterForUser;
                return boolRes;  
            }
            else
            {
                foreach (CStellvertreterInfo currStellvertreterInfo in arrStellvertreter)
                {
                    // An empty sID stands for a new entry, so every row of the owner is compared.
                    if (sID != string.Empty)
                    {
                        if (currStellvertreterInfo.ID != sID)
                        {
                            // Two windows overlap unless one ends at or before the other's start,
                            // so shared endpoints don't count. New 10–20 against existing 1–10
                            // gives newBegin >= end, so there is no overlap. With both new dates
                            // null, both lifted comparisons are false and every row counts as
                            // overlapping.
                            if (!(newBeginDate >= currStellvertreterInfo.EndDateTime  
                                ||
                                newEndDate   <= currStellvertreterInfo.BeginDateTime))
                            {
                                boolRes.Result = true;
                            }
                        }
                    }
                    else
                    {
                        if (!(newBeginDate >= currStellvertreterInfo.EndDateTime  
                            ||
                            newEndDate   <= currStellvertreterInfo.BeginDateTime))
                        {
                            boolRes.Result = true;
                        }
                    }
                }

            }
        }
        catch(Exception exDB)
        {
            boolRes.Error   = new CManageError("Fehler beim Überprüfen auf Datumsüberschneidungen:\n" + exDB.ToString());
            boolRes.Result  = false;
        }

        return boolRes;
        }

        /// <summary>
        /// Fills an info from the current row without throwing on NULL text columns. NULL text
        /// columns become empty strings, and a NULL TYP becomes -1 before the enum cast.
        /// </summary>
        private static void BuildStellvertreterInfoFromReader(OdbcDataReader odbcReader, CStellvertreterInfo stellvertreterInfo)
        {
            stellvertreterInfo.ID                     = odbcReader["ID"] == DBNull.Value ? "" : odbcReader["ID"].ToString();
            stellvertreterInfo.KUERZEL                = odbcReader["KUERZEL"] == DBNull.Value ? "" : odbcReader["KUERZEL"].ToString();
            stellvertreterInfo.Description            = odbcReader["DESCRIPTION"] == DBNull.Value ? "" : odbcReader["DESCRIPTION"].ToString();
            // The (int) unboxing cast needs TYP to arrive as a 32-bit integer. Any other boxed
            // numeric type would throw InvalidCastException.
            stellvertreterInfo.StellvertreterTyp      = (StellvertreterTypes)(odbcReader["TYP"] == DBNull.Value ? -1 : (int)odbcReader["TYP"]);
            stellvertreterInfo.StellvertreterIdentifier = odbcReader["NAME"] == DBNull.Value ? "" : odbcReader["NAME"].ToString();

            DateTime dtValue                        = new DateTime(1900, 01, 01);
            // Dates go through their string form and the current culture. A failed parse,
            // including a NULL column whose text is empty, makes TryParse write DateTime.MinValue,
            // so such a date ends up as DateTime.MinValue.
            DateTime.TryParse(odbcReader["BEGINDATE"].ToString(), out dtValue);
            stellvertreterInfo.BeginDateTime = dtValue;
            

            // dtValue is reused here. TryParse overwrites it whether or not parsing succeeds, so
            // BEGINDATE's value can't carry over into ENDDATE.
            DateTime.TryParse(odbcReader["ENDDATE"].ToString(), out dtValue);
            stellvertreterInfo.EndDateTime = dtValue;
            
        }

        /// <summary>
        /// Returns the display name of a deputy. A user gets its combined name from User.GetById,
        /// or the raw identifier if the lookup fails. A group gets its plain name, and NONE or any
        /// other type value gets an empty string.
        /// </summary>
        private static string GetStellvertreterFullName(string sIdentifier, StellvertreterTypes vertreterType, OdbcConnection odbcCon)
        {   
            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();

            switch (vertreterType) 
            {
                case StellvertreterTypes.NONE:
                    return "";
                case StellvertreterTypes.BENUTZER:
                    {
                        var user = User.GetById(sIdentifier, odbcCon);
                        if (user.Error != null)
                        {
                            return sIdentifier;
                        }
                        return user.CombinedUserString;
                    }
                case StellvertreterTypes.GRUPPE:
                    return sIdentifier;
            }

            return "";
        }

        /// <summary>
        /// Returns the combined user name for a kürzel, or the kürzel itself when User.GetById
        /// reports an error.
        /// </summary>
        private static string GetKuerzelFullName(string sKuerzel, OdbcConnection odbcCon)
        {   
            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();

            var user = User.GetById(sKuerzel, odbcCon);
            if (user.Error != null)
            {
                return sKuerzel;
            }
            return user.CombinedUserString;
        }

        /// <summary>
        /// Uses the same resolution as GetStellvertreterFullName and writes it into each info. For
        /// NONE or any unlisted type, the field is left as it was. One user lookup runs per
        /// BENUTZER entry, with no caching of repeated identifiers.
        /// </summary>
        private static void InitializeFullname(OdbcConnection con, params CStellvertreterInfo[] infos)
        {
            foreach (CStellvertreterInfo info in infos)
            {
                switch (info.StellvertreterTyp)
                {
                    case StellvertreterTypes.NONE:
                        {
                            break;
                        }
                    case StellvertreterTypes.BENUTZER:
                        {
                            var user = User.GetById(info.StellvertreterIdentifier, con);
                            if (user.Error == null)
                            {
                                info.StellvertreterFullname = user.CombinedUserString;
                            }
                            else
                            {
                                info.StellvertreterFullname = info.StellvertreterIdentifier;
                            }
                            break;
                        }
                    case StellvertreterTypes.GRUPPE:
                        {
                            info.StellvertreterFullname = info.StellvertreterIdentifier;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Resolves the owner's display name for each info with one User.GetById call per entry.
        /// When the lookup reports an error, the field is set to the deputy identifier.
        /// </summary>
        private static void InitializeKuerzelFullname(OdbcConnection con, params CStellvertreterInfo[] infos)
        {
            foreach (CStellvertreterInfo info in infos)
            {
                var user = User.GetById(info.KUERZEL, con);
                if (user.Error == null)
                {
                    info.KuerzelFullname = user.CombinedUserString;
                }
                else
                {
                    info.KuerzelFullname = info.StellvertreterIdentifier;
                }
            }
        }

        /// <summary>
        /// Writes the chain rows for one entry. TraverseDown links its owner to the deputies of its
        /// deputy. TraverseUp does the same for entries in which this owner is itself deputy, so
        /// chains passing through this entry are completed from both ends.
        /// </summary>
        private static void RebuildTraverse(CStellvertreterInfo svi, OdbcConnection con)
        {
            // The list starts empty for each entry, so de-duplication in the downward walk applies
            // per entry, not across the whole rebuild.
            List<CStellvertreterInfo> vertretende = new List<CStellvertreterInfo>();

            TraverseDown(svi, ref vertretende, con);

            TraverseUp(svi, ref vertretende, con);
        }

        /// <summary>
        /// Example: with entries A→B and B→C (owner→deputy) overlapping in time, a call for A→B
        /// finds B→C and inserts A→C with TRANSITIV 1. The new row carries A→B's dates, C's type
        /// and B→C's description. Each insert goes through AddNewVertretungToDB's checks, so an
        /// exact copy, an overlap or a self-link such as A→…→A is not written. That error is not
        /// passed back.
        /// </summary>
        private static void TraverseDown(CStellvertreterInfo vertretung, ref List<CStellvertreterInfo> vertretende, OdbcConnection con)
        {
            GetVertretendeRecursive(vertretung, ref vertretende, con);

            foreach (CStellvertreterInfo vertretend in vertretende)
            {
                // Each chain row gets a fresh GUID, formatted as 32 hex digits, as its ID.
                AddNewVertretungToDB(new CStellvertreterInfo()
                {
                    BeginDateTime = vertretung.BeginDateTime,
                    Description = vertretend.Description,
                    EndDateTime = vertretung.EndDateTime,
                    ID = Guid.NewGuid().ToString("N"),
                    KUERZEL = vertretung.KUERZEL,
                    StellvertreterIdentifier = vertretend.StellvertreterIdentifier,
                    StellvertreterTyp = vertretend.StellvertreterTyp
                }, 1, con);
            }
        }

        /// <summary>
        /// Recursively collects the entries in which this entry's owner is deputy. For each one it
        /// runs TraverseDown with a fresh list, so results for one upward entry don't suppress
        /// another's.
        /// </summary>
        private static void TraverseUp(CStellvertreterInfo vertretung, ref List<CStellvertreterInfo> vertretende, OdbcConnection con)
        {
            List<CStellvertreterInfo> vertreter = new List<CStellvertreterInfo>();

            GetVertreterRecursive(vertretung, ref vertreter, con);

            for (int i = 0; i < vertreter.Count; i++)
            {
                List<CStellvertreterInfo> lstVertretende = new List<CStellvertreterInfo>();
                TraverseDown(vertreter[i], ref lstVertretende, con);
            }
        }

        /// <summary>
        /// Walks depth-first from a deputy to the entries it owns, and then to theirs. An entry is
        /// added and expanded only if no collected entry has the same owner and deputy pair, which
        /// also stops the walk on cycles such as A→B, B→A.
        /// </summary>
        private static void GetVertretendeRecursive(CStellvertreterInfo Vertreter, ref List<CStellvertreterInfo> allVertretende, OdbcConnection con)
        {
            CStellvertreterInfo[] vertretende = GetVertretendeFromDB(Vertreter, con);

            foreach (CStellvertreterInfo currVertretend in vertretende)
            {
                // The Find test compares only owner and deputy, not dates or ID. Two entries
                // between the same pair at different times therefore count as one.
                if (allVertretende.Find(delegate (CStellvertreterInfo svr)
                {
                    return (svr.KUERZEL.Equals(currVertretend.KUERZEL) && svr.StellvertreterIdentifier.Equals(currVertretend.StellvertreterIdentifier));
                }) == null)
                {
                    allVertretende.Add(currVertretend);
                    GetVertretendeRecursive(currVertretend, ref allVertretende, con);
                }
            }
        }

        private static void GetVertreterRecursive(CStellvertreterInfo Vertreter, ref List<CStellvertreterInfo> allVertreter, OdbcConnection con)
        {
            CStellvertreterInfo[] vertreter = GetVertreterFromDB(Vertreter, con);

            foreach (CStellvertreterInfo currVertreter in vertreter)
            {
                if (allVertreter.Find(delegate (CStellvertreterInfo svr)
                {
                    return (svr.KUERZEL.Equals(currVertreter.KUERZEL) && svr.StellvertreterIdentifier.Equals(currVertreter.StellvertreterIdentifier));
                }) == null)
                {
                    // Mirror walk upward: from an entry to those whose deputy is its owner. The
                    // same owner-and-deputy de-duplication ends cycles.
                    allVertreter.Add(currVertreter);
                    GetVertreterRecursive(currVertreter, ref allVertreter, con);
                }
            }
        }

        /// <summary>
        /// Returns the rows owned by the given entry's deputy, that is, KUERZEL equal to its NAME,
        /// whose windows overlap the given entry's window. Chain rows are included, since TRANSITIV
        /// isn't filtered.
        /// </summary>
        private static CStellvertreterInfo[] GetVertretendeFromDB(CStellvertreterInfo Vertreter, OdbcConnection con)
        {
            OdbcDataReader reader = null;

            OdbcCommand cmd = new OdbcCommand("", con)
            {
                CommandText = "select * from SYS_BENUTZER_STELLVERTRETER where KUERZEL=?"
            };

            // The given entry's deputy is matched against KUERZEL, moving one step down the chain.
            cmd.Parameters.AddWithValue("", Vertreter.StellvertreterIdentifier);

            reader = cmd.ExecuteReader();
            List<CStellvertreterInfo> infos = new List<CStellvertreterInfo>();
            while (reader.Read())
            {
                DateTime dtA = (DateTime)reader["BEGINDATE"];
                DateTime dtB = (DateTime)reader["ENDDATE"];

                // Overlap is measured against the entry being expanded at this level of the walk.
                if (CHelpFunctions.DatesOverlap(Vertreter.BeginDateTime.Value, Vertreter.EndDateTime.Value, dtA, dtB))
                {
                    infos.Add(new CStellvertreterInfo()
                    {
                        BeginDateTime = (DateTime)reader["BEGINDATE"],
                        Description = reader["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)reader["ENDDATE"],
                        ID = reader["ID"].ToString(),
                        KUERZEL = reader["KUERZEL"].ToString(),
                        StellvertreterIdentifier = reader["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)reader["TYP"]
                    });
                }
            }
            if (reader != null && reader.IsClosed == false)
            {
                reader.Close();
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Returns the rows whose deputy is the given entry's owner (NAME equal to its KUERZEL) and
        /// whose windows overlap the given entry's window. AddNewVertretungToDB uses this to refuse
        /// an entry whose owner is acting as a deputy during the same time.
        /// </summary>
        private static CStellvertreterInfo[] GetVertreterFromDB(CStellvertreterInfo Vertreter, OdbcConnection con)
        {
            OdbcDataReader reader = null;

            OdbcCommand cmd = new OdbcCommand("", con)
            {
                CommandText = "select * from SYS_BENUTZER_STELLVERTRETER where NAME=?"
            };

            // The given entry's owner is matched against NAME, moving one step up the chain.
            cmd.Parameters.AddWithValue("", Vertreter.KUERZEL);
            reader = cmd.ExecuteReader();
            List<CStellvertreterInfo> infos = new List<CStellvertreterInfo>();
            while (reader.Read())
            {
                DateTime dtA = (DateTime)reader["BEGINDATE"];
                DateTime dtB = (DateTime)reader["ENDDATE"];

                if (CHelpFunctions.DatesOverlap(Vertreter.BeginDateTime.Value, Vertreter.EndDateTime.Value, dtA, dtB))
                {
                    infos.Add(new CStellvertreterInfo()
                    {
                        BeginDateTime = (DateTime)reader["BEGINDATE"],
                        Description = reader["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)reader["ENDDATE"],
                        ID = reader["ID"].ToString(),
                        KUERZEL = reader["KUERZEL"].ToString(),
                        StellvertreterIdentifier = reader["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)reader["TYP"]
                    });
                }
            }
            if (reader != null && reader.IsClosed == false)
            {
                reader.Close();
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Shared insert for entered rows (nTansitiv 0) and chain rows (1). The checks run in
        /// order: connection, exact copy with the same TRANSITIV, then whether the owner is deputy
        /// in any overlapping entry. The first failure is written to svi.Error and svi is returned.
        /// Example: if B already stands in for A on days 1 to 10, a new entry owned by B for days 5
        /// to 8 is refused.
        /// </summary>
        private static CStellvertreterInfo AddNewVertretungToDB(CStellvertreterInfo svi, int nTansitiv, OdbcConnection con)
        {
            if (!OpenDatabaseConnectionIfClosed(con))
            {
                svi.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return svi;
            }

            if (CheckEntryExists(svi, nTansitiv, con))
            {
                svi.Error = new CManageError("Es existiert bereits eine exakte Kopie dieser Vertretung!\nDie Daten wurden nicht übernommen!");
                return svi;
            }
            CStellvertreterInfo[] allReadyExistingVertreter = GetVertreterFromDB(svi, con);
            if (allReadyExistingVertreter != null)
            {
                if (allReadyExistingVertreter.Length > 0)
                {
                    foreach (CStellvertreterInfo currSvIn in allReadyExistingVertreter)
                    {
                        if (CHelpFunctions.DatesOverlap(currSvIn.BeginDateTime.Value, currSvIn.EndDateTime.Value, svi.BeginDateTime.Value, svi.EndDateTime.Value))
                        {
                            svi.Error = new CManageError("Die Zeiträume überschneiden sich. Bitte wählen Sie einen anderen Zeitraum.");
                            return svi;
                        }
                    }
                }

            }
            // An owner named as their own deputy is not written. The method returns without
            // setting Error, so the caller sees no failure.
            if (svi.KUERZEL.Equals(svi.StellvertreterIdentifier))
            {
                return svi;
            }
            OdbcCommand oCmd = new OdbcCommand("", con);
                        oCmd.CommandText = "INSERT INTO SYS_BENUTZER_STELLVERTRETER(ID,KUERZEL,DESCRIPTION,TYP,NAME,BEGINDATE,ENDDATE,TRANSITIV) VALUES(?,?,?,?,?,?,?,?)";
                        oCmd.Parameters.AddWithValue("", svi.ID);
                        oCmd.Parameters.AddWithValue("", svi.KUERZEL);
                        oCmd.Parameters.AddWithValue("", svi.Description);
                        oCmd.Parameters.AddWithValue("", (int)svi.StellvertreterTyp);
                        oCmd.Parameters.AddWithValue("", svi.StellvertreterIdentifier);
                        oCmd.Parameters.AddWithValue("", svi.BeginDateTime);
                        oCmd.Parameters.AddWithValue("", svi.EndDateTime);
                        oCmd.Parameters.AddWithValue("", nTansitiv);

            try
            {
                // Zero affected rows is turned into an exception, so it lands in svi.Error in the
                // same way as a driver error.
                if (oCmd.ExecuteNonQuery() == 0)
                    throw new Exception("Fehler beim Einfügen des Datensatzes.");
            }
            catch (Exception exDB)
            {
                svi.Error = new CManageError(exDB.Message);
                return svi;
            }

            return svi;

        }

        /// <summary>
        /// True when another row has the same owner, deputy, both dates and TRANSITIV value. The
        /// ID&lt;&gt;? term keeps the row being updated from matching itself. A null ID is bound as
        /// an empty string, so for a new entry every existing row is a candidate.
        /// </summary>
        private static bool CheckEntryExists(CStellvertreterInfo info, int nTransitiv, OdbcConnection con)
        {
            bool bExists = false;
            OdbcCommand cmd = new OdbcCommand("", con)
            {
                CommandText = "select ID from SYS_BENUTZER_STELLVERTRETER where KUERZEL=? and NAME=? and BEGINDATE=? and ENDDATE=? and TRANSITIV=? and ID<>?"
            };
            cmd.Parameters.AddWithValue("", info.KUERZEL);
            cmd.Parameters.AddWithValue("", info.StellvertreterIdentifier);
            cmd.Parameters.AddWithValue("", info.BeginDateTime);
            cmd.Parameters.AddWithValue("", info.EndDateTime);
            cmd.Parameters.AddWithValue("", nTransitiv);
            cmd.Parameters.AddWithValue("", info.ID ?? string.Empty);
            OdbcDataReader read = cmd.ExecuteReader();
            if (read.Read())
            {
                bExists = true;
            }
            if (read != null && read.IsClosed == false)
            {
                read.Close();
            }
            return bExists;
        }

        /// <summary>
        /// Regenerates all chain rows. It deletes every TRANSITIV 1 row, loads the remaining rows
        /// and runs RebuildTraverse for each. The reader is closed before the traversal, which
        /// sends many more commands over the same connection. The method returns true whenever it
        /// finishes, and exceptions propagate.
        /// </summary>
        private static bool RebuildTransitiv(OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con)
            {
                CommandText = "delete from SYS_BENUTZER_STELLVERTRETER where TRANSITIV=1"
            };

            // Deleting first means rows from the previous rebuild are not read below and so don't
            // feed new chains.
            cmd.ExecuteNonQuery();

            List<CStellvertreterInfo> infos = new List<CStellvertreterInfo>();
            cmd.CommandText = "select * from SYS_BENUTZER_STELLVERTRETER";

            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                infos.Add(new CStellvertreterInfo()
                {
                    BeginDateTime = (DateTime)reader["BEGINDATE"],
                    Description = reader["DESCRIPTION"].ToString(),
                    EndDateTime = (DateTime)reader["ENDDATE"],
                    ID = reader["ID"].ToString(),
                    KUERZEL = reader["KUERZEL"].ToString(),
                    StellvertreterIdentifier = reader["NAME"].ToString(),
                    StellvertreterTyp = (StellvertreterTypes)reader["TYP"]
                });
            }
            if (reader != null && reader.IsClosed == false)
            {
                reader.Close();
            }

            foreach (CStellvertreterInfo vertretung in infos)
            {
                RebuildTraverse(vertretung, con);
            }
            return true;
        }

        /// <summary>
        /// Opens the connection when it isn't open and reports failure as false instead of
        /// throwing. The exception itself is dropped.
        /// </summary>
        private static bool OpenDatabaseConnectionIfClosed(System.Data.Odbc.OdbcConnection con)
        {
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();
            }
            catch (Exception )
            {
                return false;
            }
            return true;
        }



        #endregion Helpers

      
    }
}
