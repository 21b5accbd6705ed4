/*
 * Manages user groups stored in the GRUPPE table through static methods that take an
 * OdbcConnection: creating, reading, activating and deactivating, deleting, and maintaining the
 * GRPBEN membership rows. Errors are mostly reported as CManageError values on result objects
 * rather than as exceptions, although Delete and SetInaktiv rethrow and several methods have no
 * try block. After a change to membership or active state,
 * CGlobaleRechte.CalcAndSafeGlobaleBenRechte runs for each affected user, and if it fails the
 * method issues compensating statements rather than using a database transaction. Most database
 * methods open the connection when it is not open, and none close it; the setters that skip
 * opening rely on this after their GetByName call. GetAutoGroupName names auto groups,
 * CreateAutoUserGroup creates and fills them, and IsMBFAutoGruppe recognises them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace UAManagement.FENSAREX
{
    public class Gruppe
    {
        public const string EXTERNES_DMS = "Externes DMS";

        public static string S_MSG_NO_VALID_NAME = "Die Gruppenbezeichnung ist zu lang oder enthält ein oder mehrere unzulässige Zeichen.";
        /// <summary>
        /// The maximum of 20 in this message is the same name length limit that Create and
        /// IsValidName enforce.
        /// </summary>
        public static string S_MSG_SDK_NO_VALID_NAME = String.Format("Die Gruppenbezeichnung ist zu lang oder enthält ein oder mehrere unzulässige Zeichen. Erlaubt sind maximal {0} Zeichen. ", 20);

        /// <summary>
        /// Public entry that serialises the rights object to a string and hands it to the private
        /// Create with both flag columns at 0. The string is parsed back there, so rights that fail
        /// CGlobaleRechte.IsValidGlobaleRechte are replaced by a default GlobaleRechteInfo.
        /// </summary>
        public static GruppenInfo Create(string sName, string sBeschreibung, GlobaleRechteInfo glbRechte, OdbcConnection con, GroupTypes groupType = GroupTypes.Normal)
        {
            return Create(sName, sBeschreibung, CGlobaleRechte.GetStringFromObject(glbRechte), con, groupType);
        }
        /// <summary>
        /// Same as Create, but the caller sets the CAN_RECEIVE_REDIRECT and CAN_WORK_AS_DEPUTY
        /// values, which are written unchanged as integers.
        /// </summary>
        public static GruppenInfo CreateEx(string sName, string sBeschreibung, GlobaleRechteInfo glbRechte, OdbcConnection con, GroupTypes groupType = GroupTypes.Normal, int nCAN_RECEIVE_REDIRECT = 0, int nCAN_WORK_AS_DEPUTY = 0)
        {
            return Create(sName, sBeschreibung, CGlobaleRechte.GetStringFromObject(glbRechte), con, groupType, nCAN_RECEIVE_REDIRECT,nCAN_WORK_AS_DEPUTY);
        }

        /// <summary>
        /// Validates the inputs, checks that the name is free, then inserts the GRUPPE row and a
        /// GRUPPENRECHTE row for the same name. Failures come back in gi.Error rather than as
        /// exceptions. The two inserts are separate statements without a transaction, so if the
        /// second fails the GRUPPE row stays and the caller still gets an error. On success the
        /// returned object carries only NAME, BESCHR and RECHTE; the group type and the flag values
        /// go only to the database.
        /// </summary>
        private static GruppenInfo Create(string sName, string sBeschreibung, string sRechte, OdbcConnection con, GroupTypes groupType = GroupTypes.Normal, int nCAN_RECEIVE_REDIRECT=0, int nCAN_WORK_AS_DEPUTY = 0)
        {
            bool bError = false;
            GruppenInfo gi = new GruppenInfo();
            string sError = "Das GruppenInfo Objekt kann nicht erstellt werden.";
            string sSql = string.Empty;

            // The checks run in order: empty name, then length, then the combined connection and
            // 255-character check. Each returns at once with its own message; a 21-character name,
            // for example, stops at the length check even if con is null.
            if (String.IsNullOrEmpty(sName))
            {
                string sLenMessage = string.Format("Der Parameter darf nicht leer sein.", 20); ;
                gi.Error = new CManageError(String.Format("{0} Ungültiger Parameter sName. {1}", sError, sLenMessage));
                return gi;
            }
            if (sName.Length > 20)
            {
                string sLenMessage = string.Format("Erlaubt sind maximal {0} Zeichen.", 20); ;
                gi.Error = new CManageError(String.Format("{0} Ungültiger Parameter sName. {1}", sError, sLenMessage));
                return gi;
            }
            // The description and the rights string share the 255-character limit. A null or empty
            // value passes.
            if (con == null
                || (!String.IsNullOrEmpty(sBeschreibung) && sBeschreibung.Length > 255)
                || (!String.IsNullOrEmpty(sRechte) && sRechte.Length > 255)
                )
            {
                gi.Error = new CManageError(String.Format("{0} Ungültige Parameter.", sError));
                return gi;
            }
            gi.NAME = sName;
            gi.BESCHR = sBeschreibung;
            // An unparsable rights string does not stop creation. The group is stored with a
            // default GlobaleRechteInfo instead, and RECHTE is written from that object, not from
            // sRechte.
            if (CGlobaleRechte.IsValidGlobaleRechte(sRechte))
            {
                gi.RECHTE = CGlobaleRechte.GetObjectFromString(sRechte);
            }
            else
            {
                gi.RECHTE = new GlobaleRechteInfo();
            }

            // Name uniqueness is checked with a count before the insert rather than left to a
            // database error. This check does not use IsValidName, so a name containing an
            // apostrophe is accepted here.
            OdbcCommand cmd = new OdbcCommand("select count(NAME) from GRUPPE where NAME = ?", con);

            try
            {
                // The connection is opened only if needed and is left open afterwards.
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                cmd.Parameters.AddWithValue("", gi.NAME);
                Object objCount = cmd.ExecuteScalar();
                int nCount = -1;

                // Three cases stop creation: a null scalar, a value that is not an integer, or a
                // count above zero. Only a count of exactly 1 gives the 'already exists' text. A
                // null or unparsable result leaves nCount at -1 and, like a count of 2, gets the
                // generic message.
                if (objCount == null || !Int32.TryParse(objCount.ToString(), out nCount) || nCount > 0)
                {
                    gi.Error = new CManageError();
                    gi.Error.ErrorMsg = nCount == 1 ? String.Format("Gruppe mit dem Namen '{0}' existiert schon.", gi.NAME) : "GruppenInfo kann nicht erstellt werden.";
                    bError = true;
                }
                if (!bError)
                {
                    // The command object is reused, so its parameters must be cleared, because
                    // ODBC binds the '?' markers strictly by position.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "INSERT INTO GRUPPE(NAME, BESCHR, RECHTE, GROUPTYPE,CAN_RECEIVE_REDIRECT,CAN_WORK_AS_DEPUTY) VALUES (?,?,?,?,?,?)";
                    cmd.Parameters.AddWithValue("", gi.NAME);
                    // An empty description is stored as NULL. When it is read back,
                    // reader["BESCHR"].ToString() turns DBNull into an empty string, so callers
                    // see both cases the same way.
                    if (String.IsNullOrEmpty(gi.BESCHR))
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", gi.BESCHR);
                    }
                    cmd.Parameters.AddWithValue("", CGlobaleRechte.GetStringFromObject(gi.RECHTE));
                    // The enum is stored as its integer value, and the reading methods cast it
                    // back with (GroupTypes).
                    cmd.Parameters.AddWithValue("", (int)groupType);
                    cmd.Parameters.AddWithValue("", nCAN_RECEIVE_REDIRECT);
                    cmd.Parameters.AddWithValue("", nCAN_WORK_AS_DEPUTY);

                    cmd.ExecuteNonQuery();
                    // Each new group gets one GRUPPENRECHTE row for the ARO
                    // 'SYSTEM:WORKFLOWS:UNGEBUNDEN', with LESEN and LOESCHEN set to 'N' and
                    // SCHREIBEN set to 'J'.
                    cmd = new OdbcCommand(string.Empty, con);
                    cmd.CommandText = "insert into GRUPPENRECHTE(NAME, ARO, LESEN,LOESCHEN,SCHREIBEN) VALUES (?, 'SYSTEM:WORKFLOWS:UNGEBUNDEN','N','N','J')";
                    cmd.Parameters.AddWithValue("", sName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from the count or from either insert are reported only through
                // gi.Error. gi still holds the name and rights that were assigned before the
                // failure.
                gi.Error = new CManageError();
                gi.Error.ErrorMsg = String.Format("GrupenInfo kann nicht erstellt werden. \n\n{0}", ex.Message);
                bError = true;
            }

            return gi;
        }

        /// <summary>
        /// Returns light-weight rows without the RECHTE column, ordered by name. A null connection
        /// gives an empty array. An exception returns the rows read before it with no error
        /// information, so callers cannot tell a failure from a short list.
        /// </summary>
        public static GruppenBasicInfo[] GetAllBasicInfo(OdbcConnection con)
        {
            List<GruppenBasicInfo> infos = new List<GruppenBasicInfo>();
            if (con == null)
            {
                return infos.ToArray();
            }
            List<GruppenBasicInfo> vResult = new List<GruppenBasicInfo>();
            string sSql = string.Empty;
            OdbcCommand cmd = new OdbcCommand(String.Format("select NAME, BESCHR, INAKTIV, GROUPTYPE, CAN_RECEIVE_REDIRECT,CAN_WORK_AS_DEPUTY  from GRUPPE ORDER BY NAME"), con);
            OdbcDataReader reader = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    GruppenBasicInfo gruppe = new GruppenBasicInfo();
                    gruppe.NAME = reader["NAME"].ToString();
                    gruppe.BESCHR = reader["BESCHR"].ToString();
                    // These direct casts require the driver to return the columns as Int32. Any
                    // other type throws InvalidCastException, which the catch turns into a
                    // truncated result.
                    gruppe.INAKTIV = (int)reader["INAKTIV"];
                    gruppe.GROUPTYPE = (GroupTypes)reader["GROUPTYPE"];
                    gruppe.CAN_RECEIVE_REDIRECT = (int)reader["CAN_RECEIVE_REDIRECT"];
                    gruppe.CAN_WORK_AS_DEPUTY = (int)reader["CAN_WORK_AS_DEPUTY"];
                    vResult.Add(gruppe);
                }
                reader.Close();
            }
            catch (System.Exception)
            {
                // The finally block still runs after this return and closes the reader.
                return vResult.ToArray();
            }
            finally 
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            return vResult.ToArray();
        }
        /// <summary>
        /// Convenience overload with an empty filter, which leaves out the LIKE condition.
        /// </summary>
        public static GruppenInfos GetByGroupType(GroupTypes groupType, OdbcConnection con)
        {
            return GetByGroupType(groupType, con, "");
        }
        /// <summary>
        /// Reads every group of one type, optionally narrowed to names containing sFilter. If an
        /// exception occurs, result.Error is set, but rows read before it are still returned in
        /// Result. Result is assigned only when at least one row was read, so callers must check it
        /// as well as Error.
        /// </summary>
        public static GruppenInfos GetByGroupType(GroupTypes groupType, OdbcConnection con, string sFilter)
        {
            GruppenInfos result = new GruppenInfos();
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            List<GruppenInfo> vResult = new List<GruppenInfo>();
            string sSql;
            string sCond = string.Empty;
            // The condition text and its parameter are added under the same test, so the number of
            // '?' markers always matches the bound parameters. For sFilter "Auto" the bound value
            // is "%Auto%", which matches any name containing "Auto". A % or _ inside sFilter acts
            // as a LIKE wildcard.
            if (!string.IsNullOrEmpty(sFilter))
            {
                sCond = "and NAME like(?)";
            }
            sSql = string.Empty;
            OdbcCommand cmd = new OdbcCommand("select NAME, BESCHR, RECHTE, INAKTIV, GROUPTYPE, CAN_RECEIVE_REDIRECT, CAN_WORK_AS_DEPUTY  from GRUPPE where GROUPTYPE=? " + sCond + " ORDER BY NAME" , con);
            // GROUPTYPE is bound first because its marker comes before the LIKE marker in the
            // statement text.
            cmd.Parameters.AddWithValue("", (int)groupType);
            if (!string.IsNullOrEmpty(sFilter))
            {
                cmd.Parameters.AddWithValue("", "%" + sFilter + "%");
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        GruppenInfo gruppe = new GruppenInfo();
                        gruppe.NAME = rd["NAME"].ToString();
                        gruppe.BESCHR = rd["BESCHR"].ToString();
                        gruppe.RECHTE = CGlobaleRechte.GetObjectFromString(rd["RECHTE"].ToString());
                        gruppe.INAKTIV = (int)rd["INAKTIV"];

                        gruppe.GROUPTYPE = (GroupTypes)rd["GROUPTYPE"];

                        gruppe.CAN_RECEIVE_REDIRECT = (int)rd["CAN_RECEIVE_REDIRECT"];
                        gruppe.CAN_WORK_AS_DEPUTY = (int)rd["CAN_WORK_AS_DEPUTY"];
                        vResult.Add(gruppe);
                    }
                    rd.Close();
                }
            }
            catch (System.Exception ex)
            {
                result.Error = new CManageError(String.Format("Fehler beim erstellen GruppenInfos. {0}{1}", Environment.NewLine, ex.Message));
            }

            if (vResult.Count > 0)
            {
                result.Result = vResult.ToArray();
            }
            return result;
        }
        /// <summary>
        /// Reads the stored GROUPTYPE of one group and reports whether it is SystemGroup. The
        /// method does not open the connection and has no try block, so con must already be open
        /// and any ODBC exception reaches the caller.
        /// </summary>
        public static BoolResult IsSystemGroup(string sGroupName, OdbcConnection con)
        {
            BoolResult bResult = new BoolResult(false);

            OdbcCommand cmd = new OdbcCommand("", con);

            // When no row is found, nAttribut keeps 0 and the switch decides from that value. Any
            // stored type other than Normal and SystemGroup gets the same 'Gruppe existiert
            // nicht.' error.
            int nAttribut = 0;
            cmd.CommandText = "select GROUPTYPE from GRUPPE where NAME=?";
            cmd.Parameters.AddWithValue("", sGroupName);

            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                if (rd.Read())
                {
                    nAttribut = (int)rd["GROUPTYPE"];

                }
            }
            switch ((GroupTypes)nAttribut)
            {
                case GroupTypes.Normal: bResult.Result = false; break;
                case GroupTypes.SystemGroup: bResult.Result = true; break;
                default: bResult.Error = new CManageError("Gruppe existiert nicht."); bResult.Result = false; break;
            }
            return bResult;
        }

        /// <summary>
        /// Same query as GetAllBasicInfo plus RECHTE. Here an exception is reported in
        /// result.Error, and the rows read so far are still returned. Result is assigned only when
        /// at least one row was read.
        /// </summary>
        public static GruppenInfos GetAll(OdbcConnection con)
        {
            GruppenInfos result = new GruppenInfos();
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            List<GruppenInfo> vResult = new List<GruppenInfo>();
            string sSql = string.Empty;
            OdbcCommand cmd = new OdbcCommand(String.Format("select NAME, BESCHR, RECHTE, INAKTIV, GROUPTYPE, CAN_RECEIVE_REDIRECT, CAN_WORK_AS_DEPUTY  from GRUPPE ORDER BY NAME"), con);
            OdbcDataReader reader = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    GruppenInfo gruppe = new GruppenInfo();
                    gruppe.NAME = reader["NAME"].ToString();
                    gruppe.BESCHR = reader["BESCHR"].ToString();
                    // RECHTE is parsed with GetObjectFromString without the IsValidGlobaleRechte
                    // check that Create applies.
                    gruppe.RECHTE = CGlobaleRechte.GetObjectFromString(reader["RECHTE"].ToString());
                    gruppe.INAKTIV = (int)reader["INAKTIV"];
                    gruppe.GROUPTYPE = (GroupTypes)reader["GROUPTYPE"];
                    gruppe.CAN_RECEIVE_REDIRECT = (int)reader["CAN_RECEIVE_REDIRECT"];
                    gruppe.CAN_WORK_AS_DEPUTY = (int)reader["CAN_WORK_AS_DEPUTY"];
                    vResult.Add(gruppe);
                }
                reader.Close();
            }
            catch (System.Exception ex)
            {
                result.Error = new CManageError(String.Format("Fehler beim erstellen GruppenInfos. {0}{1}", Environment.NewLine, ex.Message));
            }
            finally
            {
                // This close covers the exception path. On success the reader is already closed,
                // and the IsClosed test skips a second call.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            if (vResult.Count > 0)
            {
                result.Result = vResult.ToArray();
            }
            return result;   
        }
        /// <summary>
        /// Als "Return Value" liefert einen ausgefüllten oder Default-Info-Obj-. Die Funktion vermittel zwischen den aufrufenden Anwendungen und der Datenbank. 
        /// Enthält einen try-catch-Block.
        /// Liefert null, falls die Gruppe in der DB nicht existiert.
        /// </summary>
        /// <param name="sName">primary key of info type</param>
        /// <param name="con">Datenbank connection</param>
        /// <returns>GruppenInfo</returns>
        public static GruppenInfo GetByName(string sName, OdbcConnection con, bool bMitGruppenOrdnerRechten)
        {
            // result is created first so that every early exit can carry an error. Only the
            // not-found case returns null, and Delete, SetInaktiv, SetActive and the flag setters
            // tell these two cases apart by checking for null before Error.
            GruppenInfo result = new GruppenInfo();
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            // IsValidName also rejects apostrophes, so a group whose name Create accepted with an
            // apostrophe is reported here as an invalid parameter.
            if (! IsValidName(sName))
            {
                result.Error = new CManageError("Der Parameter sName ist ungültig.");
                return result;
            }
            string sSql = string.Empty;
            OdbcCommand cmd = new OdbcCommand("select NAME, BESCHR, RECHTE, INAKTIV, GROUPTYPE, CAN_RECEIVE_REDIRECT, CAN_WORK_AS_DEPUTY  from GRUPPE where NAME = ?", con);
            OdbcDataReader reader = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                cmd.Parameters.AddWithValue("", sName);
                reader = cmd.ExecuteReader();
                if (reader.Read())
                { 
                    result.NAME = reader["NAME"].ToString();
                    result.BESCHR = reader["BESCHR"].ToString();
                    result.RECHTE = CGlobaleRechte.GetObjectFromString(reader["RECHTE"].ToString());
                    result.INAKTIV = (int)reader["INAKTIV"];
                    result.GROUPTYPE = (GroupTypes)reader["GROUPTYPE"];
                    result.CAN_RECEIVE_REDIRECT = (int)reader["CAN_RECEIVE_REDIRECT"];
                    result.CAN_WORK_AS_DEPUTY = (int)reader["CAN_WORK_AS_DEPUTY"];
                }
                else
                {
                    // Returning inside try still runs the finally block, which closes the reader.
                    // The folder rights lookup below is skipped for a missing group.
                    return null;
                }

                // IsValid checks the stored name against the 20-character rule again, so a longer
                // name in the table yields a filled object that also carries an error.
                if (! IsValid(result))
                {
                    result.Error = new CManageError(String.Format("GruppenInfo nicht validierbar."));
                }
                cmd = null;
            }
            catch (System.Exception ex)
            {
                result.Error = new CManageError(String.Format("GruppenInfo kann nicht geliefert werden.\n{0}", ex.Message));
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            // Folder rights are loaded only for an error-free result, and only on request, through
            // Rechte.GetGruppenRechte with the stored name. A null Result from that call leaves
            // OrdnerRechte unchanged. An error sets result.Error, so the caller still gets the
            // group data but must treat the call as failed.
            if (result.Error == null && bMitGruppenOrdnerRechten)
            {
                RechteInfos rechte = Rechte.GetGruppenRechte(result.NAME, con);
                if (rechte.Error == null)
                {
                    if (rechte.Result != null)
                    {
                        result.OrdnerRechte = rechte.Result;
                    }
                }
                else
                {
                    result.Error = new CManageError(String.Format("OrdnerRechte konnten nicht gezogen weren.{0}{1}", Environment.NewLine, rechte.Error.ErrorMsg));
                }
            }
            return result;
        }
        /// <summary>
        /// prueft ob Info obj. initialisiert ist.
        /// </summary>
        /// <param name="gi"></param>
        /// <returns></returns>
        private static bool IsValid(GruppenInfo gi)
        {
            // Used only by GetByName after a row is read. It checks that NAME is non-empty and at
            // most 20 characters, and nothing else.
            bool bResult = true;
            if (String.IsNullOrEmpty(gi.NAME) || gi.NAME.Length > 20) bResult = false;
            return bResult;
        }
        /// <summary>
        /// Die Funktion vermittel zwischen den aufrufenden Anwendungen und der Datenbank. 
        /// Enthält einen try-catch-Block.
        /// Löscht eine Gruppe 'sName' vollständig aus der Datenbank.
        /// </summary>
        /// <param name="sName">primary key des Infotypes</param>
        /// <param name="con">Datenbank Konnektion</param>
        /// <returns></returns>
        public static CManageError Delete(string sName, OdbcConnection con)
        {
            // Deletes a group in steps: collect its members, delete their GRPBEN rows, recalculate
            // each member's global rights, remove the group's rights through
            // Rechte.DeleteGruppenRechteWithoutParamCheck, and finally delete the GRUPPE row. The
            // member list must be read before the memberships are deleted, because afterwards the
            // members can no longer be found. A failure in any step returns a CManageError before
            // the GRUPPE row is removed.
            CManageError result = null;

            // GetByName opens con as needed. A null return or an error result skips every database
            // change and goes to the else branch.
            GruppenInfo gi = GetByName(sName, con, false);
            if (gi != null && gi.Error == null)
            {
                OdbcCommand cmd = new OdbcCommand("select distinct BENKUERZEL from GRPBEN where GRPNAME =  ?", con);
                cmd.Parameters.AddWithValue("", gi.NAME);
                OdbcDataReader reader = null;

                try
                {
                    if (con.State != System.Data.ConnectionState.Open) con.Open();
                    List<string> vBenKuerzel = new List<string>();
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        vBenKuerzel.Add(reader["BENKUERZEL"].ToString());
                    }
                    reader.Close();
                    // The reader is set to null so that the finally block does not try to close it
                    // again.
                    reader = null;

                    cmd.Parameters.Clear();
                    // The memberships are removed before the rights of the members are recalculated.
                    cmd.CommandText = "delete from GRPBEN where GRPNAME = ?";
                    cmd.Parameters.AddWithValue("", sName);
                    cmd.ExecuteNonQuery();

                    // i is declared outside the loop because its final value marks where the
                    // rollback starts.
                    int i = 0;
                    for (; i < vBenKuerzel.Count; i++)
                    {
                        // A non-null return means the recalculation failed. The message lists the
                        // failing member and all later ones; for members [A, B, C] failing at B (i
                        // = 1) the text ends in 'Betroffene Benutzer mit Kürzel: B ,C'.
                        if (CGlobaleRechte.CalcAndSafeGlobaleBenRechte(vBenKuerzel[i], con, false) != null)
                        {
                            string sKuerzel = String.Format("Betroffene Benutzer mit Kürzel: {0}", vBenKuerzel[i]);
                            for (int ii = i + 1; ii < vBenKuerzel.Count; ii++)
                            {
                                sKuerzel += String.Format(" ,{0}", vBenKuerzel[ii]);

                            }
                            result = new CManageError(String.Format("Gruppe konnte nicht gelöscht werden.{0}- Benutzerrechte konnten nich berechnet werden.{0} -{1}", Environment.NewLine, sKuerzel));
                            break;
                        }
                    }
                    // Only members from index i onward get their GRPBEN rows back. Members before
                    // i were already recalculated without the group and stay removed from it. In
                    // the [A, B, C] example, B and C are reinserted and A is not.
                    if (result != null)
                    {
                        //rollback
                        for (int ii = i; ii < vBenKuerzel.Count; ii++)
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "insert into GRPBEN (GRPNAME, BENKUERZEL) VALUES (?,?)";
                            cmd.Parameters.AddWithValue("", sName);
                            cmd.Parameters.AddWithValue("", vBenKuerzel[ii]);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    if (result == null)
                    {
                        // Group rights are removed only after every member was recalculated. An
                        // error here leaves the memberships deleted and the GRUPPE row in place.
                        CManageError error = Rechte.DeleteGruppenRechteWithoutParamCheck(sName, con);
                        if (error != null)
                        {
                            result = new CManageError(String.Format("Gruppe konnte nicht gelöscht werden.{0} -{1}", Environment.NewLine, error.ErrorMsg));
                        }
                    }
                    // The GRUPPE row is deleted last, so any earlier error keeps the group itself.
                    if (result == null)
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "delete from GRUPPE where NAME = ?";
                        cmd.Parameters.AddWithValue("", gi.NAME);

                        cmd.ExecuteNonQuery();
                    }
                }
                catch (System.Exception ex)
                {
                    // The exception is rethrown after the finally block closes the reader, so the
                    // message built here is not returned and the caller receives the exception
                    // instead.
                    result = new CManageError(String.Format("GruppenInfo konnte nicht gelöscht werden.\n{0}", ex.Message));
                    throw;
                }
                finally
                {
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }

            }
            else
            {
                // gi is null when the group does not exist. Otherwise gi.Error, set by GetByName
                // for a null connection, an invalid name or a read failure, supplies the message.
                string sMessage = gi == null ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gi.Error.ErrorMsg;
                result = new CManageError(String.Format("GruppenInfo konnte nicht gelöscht werden.\n{0}", sMessage));
            }
            return result;
        }
        /// <summary>
        /// Die Funktion vermittel zwischen den aufrufenden Anwendungen und der Datenbank. 
        /// Enthält einen try-catch-Block.
        /// Deaktiviert eine Gruppe 'sName'. Gruppemitglieder können keine Arbeiten mehr im GARVARIO-System antretten.
        /// </summary>
        /// <param name="sName">primary key des Infotypes</param>
        /// <param name="con">Datenbank Konnektion</param>
        /// <returns></returns>
        public static CManageError SetInaktiv(string sName, OdbcConnection con)
        {
            // Sets INAKTIV to 1, then recalculates every member's global rights. On the first
            // recalculation failure it sets INAKTIV back to 0. Members recalculated before the
            // failure keep rights that were computed while the group was inactive. Exceptions are
            // rethrown, as in Delete.
            CManageError result = null;

            GruppenInfo gi = GetByName(sName, con, false);
            if (gi != null && gi.Error == null)
            {
                // Members are collected before the update, on the same command. The reader is
                // closed and set to null before the command text changes.
                OdbcCommand cmd = new OdbcCommand("select distinct BENKUERZEL from GRPBEN where GRPNAME =  ?", con);
                cmd.Parameters.AddWithValue("", gi.NAME);
                OdbcDataReader reader = null;

                try
                {
                    if (con.State != System.Data.ConnectionState.Open) con.Open();
                    List<string> vBenKuerzel = new List<string>();
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        vBenKuerzel.Add(reader["BENKUERZEL"].ToString());
                    }
                    reader.Close();
                    reader = null;

                    cmd.Parameters.Clear();
                    cmd.CommandText = "update GRUPPE SET INAKTIV = 1 where NAME = ?";
                    cmd.Parameters.AddWithValue("", gi.NAME);
                    cmd.ExecuteNonQuery();

                    for (int i = 0; i < vBenKuerzel.Count; i++)
                    {
                        CManageError error = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(vBenKuerzel[i], con, false);
                        if (error != null)
                        {
                            string sKuerzel = String.Format("Betroffene Benutzer mit Kürzel: {0}", vBenKuerzel[i]);
                            for (int ii = i + 1; ii < vBenKuerzel.Count; ii++)
                            {
                                sKuerzel += String.Format(" ,{0}", vBenKuerzel[ii]);

                            }
                            // The message lists the failing member and all later ones, followed by
                            // the recalculation error text; failing at B of [A, B, C] lists 'B
                            // ,C'.
                            result = new CManageError(String.Format("Gruppe konnte nicht deaktiviert werden.{0}- Systembenutzerrechte konnten nich berechnet werden.{0} -{1} {0}{2}", Environment.NewLine, sKuerzel,error.ErrorMsg));
                            break;
                        }
                    }
                    // Only the flag is reset. Members already recalculated are not recalculated
                    // again.
                    if (result != null)
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "update GRUPPE SET INAKTIV = 0 where NAME = ?";
                        cmd.Parameters.AddWithValue("", gi.NAME);

                        cmd.ExecuteNonQuery();
                    }
                }
                catch (System.Exception ex)
                {
                    result = new CManageError(String.Format("GruppenInfo konnte nicht deaktiviert werden.\n{0}", ex.Message));
                    throw;
                }
                finally
                {
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }

            }
            else
            {
                string sMessage = gi == null ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gi.Error.ErrorMsg;
                result = new CManageError(String.Format("GruppenInfo konnte nicht deaktiviert werden.\n{0}", sMessage));
            }

            return result;
        }
        /// <summary>
        /// Die Funktion vermittel zwischen den aufrufenden Anwendungen und der Datenbank. 
        /// Enthält einen try-catch-Block.
        /// Activiert eine Gruppe 'sName'.
        /// </summary>
        /// <param name="sName">primary key des Infotypes</param>
        /// <param name="con">Datenbank Konnektion</param>
        /// <returns></returns>
        public static CManageError SetActive(string sName, OdbcConnection con)
        {
            // Works in the opposite order to SetInaktiv: INAKTIV is set to 0 before the member
            // list is read. There is no try block, so an ODBC exception reaches the caller after
            // the flag may already have changed. The using block disposes the command, and the
            // reader is scoped inside it.
            CManageError result = null;

            GruppenInfo gi = GetByName(sName, con, false);
            if (gi != null && gi.Error == null)
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                using (OdbcCommand cmd = new OdbcCommand("", con))
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "update GRUPPE SET INAKTIV = 0 where NAME = ?";
                    cmd.Parameters.AddWithValue("", gi.NAME);

                    cmd.ExecuteNonQuery();

                    List<string> vBenKuerzel = new List<string>();

                    cmd.Parameters.Clear();
                    cmd.CommandText = "select distinct BENKUERZEL from GRPBEN where GRPNAME =  ?";
                    cmd.Parameters.AddWithValue("", gi.NAME);

                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            vBenKuerzel.Add(reader["BENKUERZEL"].ToString());
                        }
                    }
                    // The loop stops at the first failing member. Later members are not
                    // recalculated but are named in the message.
                    for (int i = 0; i < vBenKuerzel.Count; i++)
                    {
                        CManageError error = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(vBenKuerzel[i], con, false);
                        if (error != null)
                        {
                            string sKuerzel = String.Format("Betroffene Benutzer mit Kürzel: {0}", vBenKuerzel[i]);
                            for (int ii = i + 1; ii < vBenKuerzel.Count; ii++)
                            {
                                sKuerzel += String.Format(" ,{0}", vBenKuerzel[ii]);

                            }
                            result = new CManageError(String.Format("Gruppe konnte nicht aktiviert werden.{0}- Systembenutzerrechte konnten nich berechnet werden.{0} -{1} {0}{2}", Environment.NewLine, sKuerzel, error.ErrorMsg));
                            break;
                        }
                    }
                    // Compensation calls SetInaktiv, which rereads the members, sets INAKTIV to 1
                    // and recalculates all of them, so members already recalculated here are
                    // recalculated once more. If SetInaktiv also returns an error, its message is
                    // appended and the group is left active.
                    if (result != null)
                    {
                        CManageError error = Gruppe.SetInaktiv(gi.NAME, con);
                        if(error != null)
                        {
                            result.ErrorMsg += string.Format("{0}Der Status wurde nicht wiederhergestellt. {0}{1}", Environment.NewLine, error.ErrorMsg);
                        }
                    }
                }
            }
            else
            {
                string sMessage = gi == null ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gi.Error.ErrorMsg;
                result = new CManageError(String.Format("GruppenInfo konnte nicht aktiviert werden.\n{0}", sMessage));
            }
            return result;
        }

        /// <summary>
        /// Updates one flag column after confirming that the group exists. The method does not open
        /// the connection itself; on its success path GetByName has already opened it. The value is
        /// written as given, with no range check, and an ODBC exception reaches the caller.
        /// </summary>
        public static CManageError SetCanReceiveRedirect(string sName, int nCanReceiveRedirect, OdbcConnection con)
        {
            CManageError result = null;

            GruppenInfo gi = GetByName(sName, con, false);
            if (gi != null && gi.Error == null)
            {
                using (OdbcCommand cmd = new OdbcCommand("", con))
                {
                    cmd.CommandText = "update GRUPPE SET CAN_RECEIVE_REDIRECT = ? where NAME = ?";
                    cmd.Parameters.AddWithValue("", nCanReceiveRedirect);
                    cmd.Parameters.AddWithValue("", gi.NAME);

                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                string sMessage = gi == null ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gi.Error.ErrorMsg;
                result = new CManageError(String.Format("GruppenInfo konnte nicht aktiviert werden.\n{0}", sMessage));
            }
            return result;
        }

        /// <summary>
        /// Same pattern as SetCanReceiveRedirect, applied to CAN_WORK_AS_DEPUTY.
        /// </summary>
        public static CManageError SetWorkAsDeputy(string sName, int nSetWorkAsDeputy, OdbcConnection con)
        {
            CManageError result = null;

            GruppenInfo gi = GetByName(sName, con, false);
            if (gi != null && gi.Error == null)
            {
                using (OdbcCommand cmd = new OdbcCommand("", con))
                {
                    cmd.CommandText = "update GRUPPE SET CAN_WORK_AS_DEPUTY = ? where NAME = ?";
                    cmd.Parameters.AddWithValue("", nSetWorkAsDeputy);
                    cmd.Parameters.AddWithValue("", gi.NAME);

                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                string sMessage = gi == null ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gi.Error.ErrorMsg;
                result = new CManageError(String.Format("GruppenInfo konnte nicht aktiviert werden.\n{0}", sMessage));
            }
            return result;
        }
        /// <summary>
        /// prüft ob die aktue Gruppe und der aktue Benutzer in dem Beziehungszusammenhang stehen. 
        /// </summary>
        /// <param name="sKuerzel">Benutzerkürzel</param>
        /// <param name="sGroupName">Gruppenname</param>
        /// <param name="conn">Datenbank Konnektion</param>
        /// <returns></returns>
        public static BoolResult IsUserInGroup(string sKuerzel, string sGroupName, OdbcConnection conn)
        {
            // The method does not open con, so con must already be open. A null or non-integer
            // count yields false with an empty string. An exception yields false with the
            // exception message as the second argument, so callers must check the message to tell
            // 'not a member' from a failure.
            OdbcCommand cmd;
            try
            {
                cmd = new OdbcCommand("select count(*) from GRPBEN where  BENKUERZEL = ? AND GRPNAME = ?", conn);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sGroupName);
                Object result = cmd.ExecuteScalar();
                int nCount = -1;
                return new BoolResult((result != null && Int32.TryParse(result.ToString(), out nCount) && nCount >= 1), "");
            }
            catch (System.Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
        }
        /// <summary>
        /// Benutzer wird zu einer bestimmt Gruppe hizugefügt. Gruppenrechte werden dann neu berechnet.
        /// </summary>
        /// <param name="sGruppenName"></param>
        /// <param name="sBenKuerzel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static CManageError AddUser(string sGruppenName, string sBenKuerzel, OdbcConnection con)
        {
            // After the parameter checks, it verifies that the group and the user exist and that
            // the link is new. It then inserts the GRPBEN row and recalculates the user's global
            // rights. A recalculation error, or an earlier existence error, leads to deleting this
            // pair's GRPBEN link, which undoes the insert when one happened.
            CManageError result = null;
            if (con == null)
            {
                result = new CManageError(String.Format("Der Parameter con ist null."));
                return result;
            }
            if (! IsValidName(sGruppenName))
            {
                result = new CManageError(String.Format("Der Parameter sGruppenName ist ungültig."));
                return result;
            }
            if(! User.KurzelIsValid(sBenKuerzel))
            {
                result = new CManageError(String.Format("Der Parameter sBenKuerzel ist ungültig."));
                return result;
            }
            OdbcCommand cmd = new OdbcCommand("select count(*) from GRUPPE where NAME = ?", con);

            cmd.Parameters.AddWithValue("", sGruppenName);

            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                int nCount = -1;

                Object objResult = cmd.ExecuteScalar();
                // A null or non-integer scalar leaves nCount at -1, which is not 0, so the
                // existence check passes in that case. Only a definite count of 0 is an error. The
                // user check below follows the same rule.
                if (objResult != null && Int32.TryParse(objResult.ToString(), out nCount) && nCount == 0)
                {
                    result = new CManageError(String.Format("Die Gruppe '{0}' existiert nicht.", sGruppenName));
                }
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    nCount = -1;
                    objResult = cmd.ExecuteScalar();
                    if (objResult != null && Int32.TryParse(objResult.ToString(), out nCount) && nCount == 0)
                    {
                        result = new CManageError(String.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.", sBenKuerzel));
                    }
                }
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select count(*) from GRPBEN where BENKUERZEL = ? AND GRPNAME = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    nCount = -1;
                    objResult = cmd.ExecuteScalar();
                    // An existing link returns at once, before the recalculation and before the
                    // cleanup delete, so the existing membership is kept.
                    if (objResult != null && Int32.TryParse(objResult.ToString(), out nCount) && nCount > 0)
                    {
                        result = new CManageError(String.Format("Die Verknüpfung zwischen Benutzer und Gruppe existiert schon.", sBenKuerzel));
                        return result;
                    }
                }
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "insert into GRPBEN (GRPNAME, BENKUERZEL) VALUES (?,?)";
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.ExecuteNonQuery();

                }
                // The recalculation runs even when the group or the user was reported missing.
                // result then stays non-null, and the delete below still runs.
                CManageError calcError = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sBenKuerzel, con, false);
                if (calcError != null)
                {
                    result = new CManageError(String.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' nicht hizugefügt werden. {2}{3}", sBenKuerzel,sGruppenName,Environment.NewLine,calcError.ErrorMsg));
                }
                // An existing link has already returned above, so this delete affects only a row
                // inserted in this call, or no row at all.
                if (result != null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from GRPBEN where  BENKUERZEL = ? AND GRPNAME = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    cmd.ExecuteNonQuery();

                }

            }
            catch (System.Exception ex)
            {
                // Exceptions become an error result. A failure after the insert leaves the link in
                // place.
                result = new CManageError(String.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' nicht hinzugefügt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, ex.Message));
                return result;
            }
            return result;
        }
        /// <summary>
        /// Accepts names of 1 to 20 characters that contain no apostrophe. For example,
        /// "Auto_ab`cdefghi_K1" (18 characters) passes and "a'b" fails. Create does not call this
        /// method, so Create accepts apostrophes that this method rejects.
        /// </summary>
        public static bool IsValidName(string sName)
        {
            if (String.IsNullOrEmpty(sName))
            {
                return false;
            }
            if (sName.Contains("'") || sName.Length > 20)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Benutzer wird aus einer Gruppe enfernt. Gruppenrechte werden dann neu berechnet.
        /// </summary>
        /// <param name="sGruppenName"></param>
        /// <param name="sBenKuerzel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static CManageError RemoveUser(string sGruppenName, string sBenKuerzel, OdbcConnection con)
        {
            // Mirrors AddUser: it checks the group, the user and an existing link, deletes the
            // link, then recalculates the user's rights and reinserts the link if that fails.
            // Unlike AddUser, a missing link does not return early, so the recalculation still
            // runs for the user.
            CManageError result = null;
            if (con == null)
            {
                result = new CManageError(String.Format("Der Parameter con ist null."));
                return result;
            }
            if (! IsValidName(sGruppenName))
            {
                result = new CManageError(String.Format("Der Parameter sGruppenName ist ungültig."));
                return result;
            }
            if (! User.KurzelIsValid(sBenKuerzel))
            {
                result = new CManageError(String.Format("Der Parameter sBenKuerzel ist ungültig."));
                return result;
            }
            OdbcCommand cmd = new OdbcCommand("select count(*) from GRUPPE where NAME = ?", con);

            cmd.Parameters.AddWithValue("", sGruppenName);
            OdbcDataReader reader = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                int nCount = -1;

                Object objResult = cmd.ExecuteScalar();
                if (objResult != null && Int32.TryParse(objResult.ToString(), out nCount) && nCount == 0)
                {
                    result = new CManageError(String.Format("Die Gruppe '{0}' existiert nicht.", sGruppenName));
                }
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    nCount = -1;
                    objResult = cmd.ExecuteScalar();
                    if (objResult != null && Int32.TryParse(objResult.ToString(), out nCount) && nCount == 0)
                    {
                        result = new CManageError(String.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.", sBenKuerzel));
                    }
                }
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select count(*) from GRPBEN where BENKUERZEL = ? AND GRPNAME = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    nCount = -1;
                    objResult = cmd.ExecuteScalar();
                    if (objResult != null && Int32.TryParse(objResult.ToString(), out nCount) && nCount == 0)
                    {
                        result = new CManageError(String.Format("Die Verknüpfung zwischen Benutzer und Gruppe existiert nicht.", sBenKuerzel));
                    }
                }
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from GRPBEN where  BENKUERZEL = ? AND GRPNAME = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    cmd.ExecuteNonQuery();

                }
                // bRemoved records whether the delete ran. It is taken before a recalculation
                // error can overwrite result.
                bool bRemoved = result == null;
                CManageError calcError = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sBenKuerzel, con, false);
                if (calcError != null)
                {
                    result = new CManageError(String.Format("Der Benutzer '{0}' konnte aus Gruppe '{1}' nicht enfernt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, calcError.ErrorMsg));
                }
                // The reinsert only runs when the link was deleted in this call.
                if (result != null && bRemoved)
                {
                    cmd.Parameters.Clear();
                    // The parameters are bound in the order of this statement's own column list
                    // (BENKUERZEL, GRPNAME). AddUser's insert lists the columns the other way
                    // round.
                    cmd.CommandText = "insert into GRPBEN (BENKUERZEL, GRPNAME) values(?,?)";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    cmd.ExecuteNonQuery();

                }

            }
            catch (System.Exception ex)
            {
                result = new CManageError(String.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' nicht enfernt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, ex.Message));
                return result;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Die Funktion vermittel zwischen den aufrufenden Anwendungen und der Datenbank. 
        /// Enthält einen try-catch-Block.
        /// Liest alls Gruppennamen für eine/n bestimmte/n Benutzer/kürzel.
        /// </summary>
        /// <param name="sUserKuerzel">'B_KUERZEL'</param>
        /// <param name="bComplement">true = alls Gruppennamen, die diesem Benutzer "Komplement"tiert sind. Liste zum Hinzufügen.
        /// false = alls Gruppennamen, die diesem Benutzer enthalten sind. Liste zum Herausnehmen. </param>
        /// <param name="con">Datenbank Konnektion</param>
        /// <returns></returns>
        public static GruppenInfos GetByUser(string sUserKuerzel, bool bComplement, OdbcConnection con)
        {
            // bComplement selects one of two queries: true lists the groups the user is not linked
            // to; false joins GRPBEN to list the groups the user is linked to. Both queries bind
            // sUserKuerzel as their single parameter. The complement query has no ORDER BY, so its
            // row order is left to the database.
            GruppenInfos result = new GruppenInfos();
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            if (! User.KurzelIsValid(sUserKuerzel))
            {
                result.Error = new CManageError("Der Parameter sUserKuerzel ist ingültig.");
                return result;
            }
            List<GruppenInfo> vResult = new List<GruppenInfo>();
            string sSql = string.Empty;

            if (bComplement)//liste zu bis hizufujen
            {

                sSql = string.Format(@"
select NAME, BESCHR, RECHTE, INAKTIV, GROUPTYPE, CAN_RECEIVE_REDIRECT,CAN_WORK_AS_DEPUTY
from GRUPPE
where NAME not in (select GRPNAME from GRPBEN where  GRPBEN.BENKUERZEL = ?)");//sUserKuerzel
            }
            else //liste zu enfernen
            {
                // The join condition filters by user, so each row is a group linked to that user.
                // The extra BENKUERZEL column is selected but not read below.
                sSql = string.Format(@"
select NAME, BESCHR, RECHTE, INAKTIV, GROUPTYPE, CAN_RECEIVE_REDIRECT,CAN_WORK_AS_DEPUTY,  GRPBEN.BENKUERZEL  
from GRUPPE join GRPBEN on (GRUPPE.NAME = GRPBEN.GRPNAME and GRPBEN.BENKUERZEL = ?) 
ORDER BY NAME");//sUserKuerzel
            }

            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sUserKuerzel);
            OdbcDataReader reader = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    GruppenInfo gruppe = new GruppenInfo();
                    gruppe.NAME = reader["NAME"].ToString();
                    gruppe.BESCHR = reader["BESCHR"].ToString();
                    gruppe.RECHTE = CGlobaleRechte.GetObjectFromString(reader["RECHTE"].ToString());
                    gruppe.INAKTIV = (int)reader["INAKTIV"];

                    GroupTypes type;
                    // Unlike the other reading methods, this one parses GROUPTYPE from its string
                    // form. Enum.TryParse accepts member names and any integer text, even one no
                    // member has, and text it cannot parse falls back to Normal instead of
                    // throwing.
                    if (Enum.TryParse(reader["GROUPTYPE"].ToString(), out type))
                    {
                        gruppe.GROUPTYPE = type;
                    }
                    else
                    {
                        gruppe.GROUPTYPE = GroupTypes.Normal;
                    }
                    gruppe.CAN_RECEIVE_REDIRECT = (int)reader["CAN_RECEIVE_REDIRECT"];
                    gruppe.CAN_WORK_AS_DEPUTY = (int)reader["CAN_WORK_AS_DEPUTY"];
                    vResult.Add(gruppe);
                }
                reader.Close();
            }
            catch (System.Exception ex)
            {
                result.Error = new CManageError(String.Format("Fehler beim erstellen GruppenInfos. {0}{1}", Environment.NewLine, ex.Message));
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            if (vResult.Count > 0)
            {
                result.Result = vResult.ToArray();
            }
            return result;
        }
        /// <summary>
        /// Liest alls Gruppennamen, die diesem Benutzer nicht enthalten sind.
        /// </summary>
        /// <param name="sUserKuerzel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static GruppenInfos GetByNotIncludetUser(string sUserKuerzel, OdbcConnection con)
        {
            return GetByUser(sUserKuerzel, true, con);
        }
        /// <summary>
        /// Liest alls Gruppennamen, die diesem Benutzer enthalten sind.
        /// </summary>
        /// <param name="sUserKuerzel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static GruppenInfos GetByIncludetUser(string sUserKuerzel, OdbcConnection con)
        {
            return GetByUser(sUserKuerzel, false, con);
        }
        /// <summary>
        /// Check für Benutzer
        /// a)Benutzer wird in der Autogruppe gesucht, falls nicht vorhanden,Create wird ausgeführt. falls vorhanden, werden die Gruppenrechte überprüft. 
        /// b)Die Gruppenrechte werden nur gesetzt, wenn der Benutzer kein MBF hat. Danach wird der Benutzer an die Gruppe hinzugefügt.
        /// </summary>
        /// <param name="herstellerID"></param>
        /// <param name="strInternKuerzel"></param>
        /// <param name="strUserName"></param>
        /// <param name="bSBAFlag"></param>
        /// <param name="conn"></param>
        /// <param name="autoUserRights"></param>
        /// <returns></returns>
        public static GruppenInfo CreateAutoUserGroup(string herstellerID, string strInternKuerzel, string strUserName, bool bSBAFlag, OdbcConnection conn, GlobaleRechteInfo autoUserRights=null)
        {

            // Builds the auto group for one user. It creates the group or updates its rights only
            // when the group is new or bSBAFlag is set, and the user's MBF is 0 or less; then it
            // adds the user.
            string sName = GetAutoGroupName(strInternKuerzel, strUserName);
            GruppenInfo gruppe = GetByName(sName, conn, true);

            // A read error or folder-rights error from GetByName returns the group object with its
            // error before anything is created or changed.
            if (gruppe != null && gruppe.Error != null)
            {
                return gruppe;
            }

            // GetByName returns null only for a missing group, so a non-null value here means the
            // group exists and has no error.
            bool bGruppeExists = gruppe != null;
            // && short-circuits, so User.GetById runs only when the first part is true; an
            // existing group without bSBAFlag skips both the user lookup and the rights update.
            // With an MBF above 0 nothing is created or updated, and a missing group then leaves
            // gruppe null while AddUser still runs.
            if ((!bGruppeExists || //wenn noch nicht existiert
                    bSBAFlag) && User.GetById(strInternKuerzel, conn).MBF <= 0)
            {
                // The old rights string is captured before grpRechte is changed. grpRechte below
                // refers to the same object as gruppe.RECHTE, so the later comparison relies on
                // this snapshot to detect changes.
                string sRechte = bGruppeExists ? CGlobaleRechte.GetStringFromObject(gruppe.RECHTE) : "";
                GlobaleRechteInfo grpRechte;
                if (bGruppeExists)
                {
                    grpRechte = gruppe.RECHTE;
                }
                else
                {
                    // A new group starts from defaults with the Archiv manager and Benutzer
                    // manager rights explicitly off. When autoUserRights is given, those two
                    // rights are overwritten from it.
                    grpRechte = new GlobaleRechteInfo();
                    grpRechte.CanStartArchivManager = false;
                    grpRechte.CanStartBenutzerManager = false;
                }

                // Without explicit rights, bSBAFlag chooses between two web presets. false enables
                // WebUnicapture, WebUnides, WebUniView and WebWorkflow, but not WebVerwaltung.
                // true enables only WebUniView, WebVerwaltung and WebWorkflow. The desktop rights
                // set here are on in both cases, and CanChangeDmsSettings is not touched in this
                // branch.
                if (autoUserRights == null)
                {
                    grpRechte.CanStartUnides = true;
                    grpRechte.CanStartUnicapture = true;
                    grpRechte.CanStartUniView = true;
                    grpRechte.CanEdit = true;
                    grpRechte.CanExport = true;
                    grpRechte.CanPrint = true;
                    grpRechte.CanDmsExport = true;
                    grpRechte.CanSendAsEMail = true;
                    if (!bSBAFlag)
                    {
                        grpRechte.CanStartWebUnicapture = true;
                        grpRechte.CanStartWebUnides = true;
                        grpRechte.CanStartWebUniView = true;
                        grpRechte.CanStartWebVerwaltung = false;
                        grpRechte.CanStartWebWorkflow = true;
                    }
                    else
                    {
                        grpRechte.CanStartWebUnicapture = false;
                        grpRechte.CanStartWebUnides = false;
                        grpRechte.CanStartWebUniView = true;
                        grpRechte.CanStartWebVerwaltung = true;
                        grpRechte.CanStartWebWorkflow = true;
                    }
                }
                else
                {
                    // Every field listed here is copied from autoUserRights. Any other field of
                    // GlobaleRechteInfo keeps its existing or default value.
                    grpRechte.CanStartArchivManager = autoUserRights.CanStartArchivManager;
                    grpRechte.CanStartBenutzerManager = autoUserRights.CanStartBenutzerManager;
                    grpRechte.CanStartUnides = autoUserRights.CanStartUnides;
                    grpRechte.CanStartUnicapture = autoUserRights.CanStartUnicapture;
                    grpRechte.CanStartUniView = autoUserRights.CanStartUniView;
                    grpRechte.CanEdit = autoUserRights.CanEdit;
                    grpRechte.CanExport = autoUserRights.CanExport;
                    grpRechte.CanPrint = autoUserRights.CanPrint;
                    grpRechte.CanDmsExport = autoUserRights.CanDmsExport;
                    grpRechte.CanSendAsEMail = autoUserRights.CanSendAsEMail;
                    grpRechte.CanStartWebUnicapture = autoUserRights.CanStartWebUnicapture;
                    grpRechte.CanStartWebUnides = autoUserRights.CanStartWebUnides;
                    grpRechte.CanStartWebUniView = autoUserRights.CanStartWebUniView;
                    grpRechte.CanStartWebVerwaltung = autoUserRights.CanStartWebVerwaltung;
                    grpRechte.CanStartWebWorkflow = autoUserRights.CanStartWebWorkflow;
                    grpRechte.CanChangeDmsSettings = autoUserRights.CanChangeDmsSettings;
                }
                
                if (!bGruppeExists)
                {
                    // Create reports failures in gruppe.Error. The method still continues to
                    // AddUser and returns that object.
                    gruppe = Gruppe.Create(sName, null, grpRechte, conn);
                }
                //Gruppenrechte überprüfen
                else if (sRechte != CGlobaleRechte.GetStringFromObject(gruppe.RECHTE))
                {
                    // The update runs only when the serialised rights differ from the snapshot, so
                    // an unchanged preset causes no write. The result of UpdateGlobaleRechte is
                    // not checked, and gruppe.RECHTE already holds the new values either way.
                    CGlobaleRechte.UpdateGlobaleRechte(sName, grpRechte, conn);
                }
            }
            // AddUser runs on every path after the early return, and its CManageError is
            // discarded. For a user who is already a member, AddUser reports an error and changes
            // nothing, so a repeated call only rechecks the rights.
            AddUser(sName, strInternKuerzel, conn);
            return gruppe;
        }

        public static string GetAutoGroupName(string strUserKuerzel, string strUserName)
        {
            // Apostrophes become backticks, which keeps the name acceptable to IsValidName. The
            // user name part is then cut to 10 characters. For "ab'cdefghijkl" and Kürzel "K1" the
            // result is "Auto_ab`cdefghi_K1", 18 characters. With a full 10-character name part,
            // only a Kürzel of up to 4 characters keeps the name within the 20-character limit.
            string strTmp = strUserName.Replace("'", "`");
            if (strTmp.Length > 10)
            {
                strTmp = strTmp.Substring(0, 10);
            }
            return String.Format("Auto_{0}_{1}", strTmp, strUserKuerzel);
        }

        /// <summary>
        /// Kontolle, Gruppenname muss valide sein.
        /// Der Teil nach dem letzten '_' (mindestens 2 Zeichen) muss ein gültiges Benutzerkuerzel sein.
        /// Die ersten 5 Buchstaben muessen Auto_ sein.
        /// Sei obig wird wird der letze Benurzetkuerzel als BenutzerMBF Überprüft
        /// </summary>
        /// <param name="sGruppenName"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult IsMBFAutoGruppe(string sGruppenName, OdbcConnection con)
        {
            // Returns true only for a name that matches the auto group pattern and whose trailing
            // Kürzel belongs to a user with an MBF above 0 and a matching MANDANTENRECHTE row. A
            // name that fails IsValidName gets an error. A name that only fails to match the
            // pattern gets false without an error.
            BoolResult result = new BoolResult();
            if(!IsValidName(sGruppenName))
            {
                result.Error = new CManageError("Der Parameter sGruppenName ist ungültig.");
                return result;
            }
            // For "Auto_ab`cdefghi_K1" the last '_' is at index 15 and nLen = 18 - 15 - 1 = 2,
            // giving the Kürzel "K1". An nStart of 5 or less rejects names whose last underscore
            // is the one in "Auto_" or directly after it, such as "Auto__K1". It also ensures the
            // name is long enough for Substring(0, 5). A name without '_' gives nStart = -1 and is
            // rejected as well.
            int nStart = sGruppenName.LastIndexOf('_');
            int nLen = sGruppenName.Length - nStart - 1;
            if (nStart <= 5 || nLen < 2)
            {
                result.Result = false;
                return result;
            }
            string sBenutzerKurzel = sGruppenName.Substring(nStart+1, nLen);
            // The prefix comparison is ordinal and case-sensitive, so "auto_" does not match.
            if(! string.Equals(sGruppenName.Substring(0, 5), "Auto_")
                || !User.KurzelIsValid(sBenutzerKurzel))
            {
                result.Result = false;
                return result;
            }
            // The inner join returns a row only if MANDANTENRECHTE has an entry for this user
            // under the user's own MBF. Without that entry the result is false.
            string sSQL = 
@"select MBF  
 FROM BENUTZER b
  inner join MANDANTENRECHTE mr on (mr.MANDANT = b.MBF and mr.KUERZEL = b.KUERZEL) 
  where b.KUERZEL = ?
            ";
            try
            {
                using(OdbcCommand cmd = new OdbcCommand(sSQL, con))
                {
                    if(con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }
                    cmd.Parameters.AddWithValue("", sBenutzerKurzel);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if(!reader.Read())
                        {
                            result.Result = false;
                        }
                        else
                        {
                            Int32 sbf = 0;
                            // A NULL MBF, a non-integer value, or a value of 0 or less all give
                            // false.
                            if (!reader.IsDBNull(reader.GetOrdinal("MBF")) && Int32.TryParse(reader["MBF"].ToString(), out sbf) && sbf > 0)
                            {
                                result.Result = true;
                            }
                            else
                            {
                                result.Result = false;
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions give false together with the exception message, so callers must check
                // Error to tell a failure from a plain false.
                result.Result = false;
                result.Error = new CManageError(ex.Message);
                return result;
            }
        }

    }
}
