/*
 * Creates, reads, changes and deletes user groups kept in the GRUPPE table, and the user links to
 * them kept in GRPBEN, over an ODBC connection that the caller supplies. Every query uses
 * positional "?" markers. Each method opens the connection if it is not open, and none of them
 * closes it. Failures are reported through CManageError, either returned directly or set as Error
 * on a result object; Delete and SetInaktiv rethrow after catching, and SetActive has no handler.
 * Operations that change membership or the active flag call
 * CGlobaleRechte.CalcAndSafeGlobaleBenRechte for each affected user and try to undo their database
 * change if a recalculation reports an error. GetByName is the shared lookup: it returns null when
 * no row matches, so callers test for null before they read Error.
 */
using System.Data.Odbc;
using System.Collections.Generic;
using System;
using System.Data;

namespace UAManagement.FENSAREX
{   

    public class Gruppe 
    {
        /// <summary>
        /// A German user-facing message. IsValidName below checks only for emptiness, apostrophes
        /// and the 20-character limit, not the character classes listed in this text.
        /// </summary>
        public static string S_MSG_NO_VALID_NAME = "Die Gruppenbezeichnung ist zu lang oder enthält ein oder mehrere unzulässige Zeichen. Unzulässig sind nicht alphanummerische Zeichen am Anfang und nicht alphanummerische Zeichen \r\nmit Ausnahme von { _,-/`´}.";
        /// <summary>
        /// The doubled braces make string.Format output literal braces, and {0} becomes 20, the
        /// same limit that Create, IsValid and IsValidName enforce.
        /// </summary>
        public static string S_MSG_SDK_NO_VALID_NAME = string.Format("Die Gruppenbezeichnung ist zu lang oder enthält ein oder mehrere unzulässige Zeichen. Unzulässig sind nicht alphanummerische Zeichen am Anfang und nicht alphanummerische Zeichen \r\nmit Ausnahme von {{ _,-/`´}}. Erlaubt sind maximal {0} Zeichen. ", 20);


       

   
        /// <summary>
        /// Turns the rights object into its string form and passes it to the private overload,
        /// which checks it and parses it back. The caller detects failure through the Error
        /// property of the returned GruppenInfo.
        /// </summary>
        public static GruppenInfo Create(string sName, string sBeschreibung, GlobaleRechteInfo glbRechte, OdbcConnection con)
        {
            return Create(sName, sBeschreibung, CGlobaleRechte.GetStringFromObject(glbRechte), con);
        }

        /// <summary>
        /// Checks the arguments, fills a GruppenInfo, refuses the insert when a row with the same
        /// name already exists, and inserts otherwise. Every failure path returns the object with
        /// Error set instead of throwing.
        /// </summary>
        private static GruppenInfo Create(string sName, string sBeschreibung, string sRechte, OdbcConnection con)
        {
            bool bError = false;
            GruppenInfo retVal = new GruppenInfo();
            string msgPrefix = "Das GruppenInfo Objekt kann nicht erstellt werden.";
            string sDetail = string.Empty;

            //************ TYPE SAVE ARGUMENTE ***************
            if (string.IsNullOrEmpty(sName))
            {
                // Null and empty names are rejected first, so the Length test below never runs on
                // null.
                sDetail = string.Format("Der Parameter darf nicht leer sein.", 20);
                retVal.Error = new CManageError(string.Format("{0} Ungültiger Parameter sName. {1}", msgPrefix, sDetail));

                return retVal;
            }

            // A name of 21 characters is rejected here. Unlike IsValidName, this check does not
            // reject apostrophes.
            if(sName.Length > 20)
            {
                sDetail = string.Format("Erlaubt sind maximal {0} Zeichen.", 20);
                retVal.Error = new CManageError(string.Format("{0} Ungültiger Parameter sName. {1}", msgPrefix, sDetail));

                return retVal;
            }

            // A null or empty description or rights string is allowed. Only a value longer than
            // 255 characters, or a missing connection, produces the generic parameter error.
            if (con == null || (!string.IsNullOrEmpty(sBeschreibung) && sBeschreibung.Length > 255) || (!string.IsNullOrEmpty(sRechte) && sRechte.Length > 255))
            {
                retVal.Error = new CManageError(string.Format("{0} Ungültige Parameter.", msgPrefix));

                return retVal;
            }
            //************************************************

            retVal.NAME = sName;
            // Stored unchanged here. An empty description becomes DBNull at insert time.
            retVal.BESCHR = sBeschreibung;
            // A rights string that fails validation, for example an empty one, falls back to a
            // default GlobaleRechteInfo instead of producing an error.
            if (CGlobaleRechte.IsValidGlobaleRechte(sRechte))
            {
                retVal.RECHTE = CGlobaleRechte.GetObjectFromString(sRechte);
            }
            else
            {
                retVal.RECHTE = new GlobaleRechteInfo();
            }

            // The existence check runs on the same command object that is later reused for the
            // INSERT.
            string sSQL = "select count(NAME) from GRUPPE where NAME = ?";
            // The command is created before the try block. An ODBC error raised while opening or
            // executing is therefore caught below and turned into an Error.
            OdbcCommand mycmd = new OdbcCommand(sSQL, con);
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                // ODBC binds parameters by position, so the names stay empty and the order of
                // AddWithValue calls must match the order of the "?" markers.
                mycmd.Parameters.AddWithValue("", retVal.NAME);
                object dbVal = mycmd.ExecuteScalar();
                int iRetVal = -1;
                // A null result, a non-numeric result or any count above zero blocks the insert.
                // TryParse leaves 0 when it fails, so an unparsable value produces the generic
                // message. Only a count of exactly 1 produces the "already exists" message.
                if (dbVal == null || !int.TryParse(dbVal.ToString(), out iRetVal) || iRetVal > 0)
                {
                    retVal.Error = new CManageError();
                    retVal.Error.ErrorMsg = ((iRetVal == 1) ? string.Format("Gruppe mit dem Namen '{0}' existiert schon.", retVal.NAME) : "GruppenInfo kann nicht erstellt werden.");
                    bError = true;
                }

                if (!bError)
                {
                    // The parameters of the count query must be cleared before the command text
                    // changes. Otherwise the three INSERT markers would also receive the old name
                    // parameter.
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "INSERT INTO GRUPPE(NAME, BESCHR, RECHTE) VALUES (?,?,?)";
                    mycmd.Parameters.AddWithValue("", retVal.NAME);
                    // An empty description is written as SQL NULL, not as an empty string.
                    if (string.IsNullOrEmpty(retVal.BESCHR))
                    {
                        mycmd.Parameters.AddWithValue("", System.DBNull.Value);
                    }
                    else
                    {
                        mycmd.Parameters.AddWithValue("", retVal.BESCHR);
                    }
                    // The rights are stored as GetStringFromObject renders the parsed or default
                    // object, not as the raw sRechte string.
                    mycmd.Parameters.AddWithValue("", CGlobaleRechte.GetStringFromObject(retVal.RECHTE));
                    mycmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // NAME, BESCHR and RECHTE are already set at this point. Callers must rely on
                // Error, not on those fields, to tell whether the row was written.
                retVal.Error = new CManageError() ;
                retVal.Error.ErrorMsg = string.Format("GrupenInfo kann nicht erstellt werden. \n\n{0}", ex.Message);
                bError = true;
            }

            return retVal;
        }

        /// <summary>
        /// Reads every group ordered by name. Result is assigned only when at least one row was
        /// read, so an empty table leaves it at its default while Error stays unset.
        /// </summary>
        public static GruppenInfos GetAll(OdbcConnection con)
        {
            GruppenInfos retVal = new GruppenInfos();

            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            List<GruppenInfo> giList = new List<GruppenInfo>();
            string sSQL = string.Empty;

            sSQL = string.Format("select NAME, BESCHR, RECHTE, INAKTIV " +
                                 " from GRUPPE ORDER BY NAME");
            // The command is built outside the try block, and only the connection open and the
            // read are protected.
            OdbcCommand mycmd = new OdbcCommand(sSQL, con);
            OdbcDataReader myReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                myReader = mycmd.ExecuteReader();

                while (myReader.Read())
                {
                    GruppenInfo giTemp = new GruppenInfo();
                    giTemp.NAME = myReader["NAME"].ToString();
                    // A NULL description reads back as an empty string, because DBNull.ToString
                    // returns an empty string.
                    giTemp.BESCHR = myReader["BESCHR"].ToString();
                    giTemp.RECHTE = CGlobaleRechte.GetObjectFromString(myReader["RECHTE"].ToString());
                    // This unboxing cast requires the driver to return INAKTIV as Int32. NULL or
                    // any other type throws InvalidCastException, which is caught below.
                    giTemp.INAKTIV = (int) myReader["INAKTIV"];
                    giList.Add(giTemp);
                }

                myReader.Close();
            }
            catch (Exception tEx)
            {
                // Rows read before the exception stay in giList and are still returned in Result,
                // so a caller can receive a partial list together with an Error.
                retVal.Error = new CManageError(string.Format("Fehler beim erstellen GruppenInfos. {0}{1}", Environment.NewLine, tEx.Message));
            }
            finally
            {
                // Closes the reader only when an exception skipped the Close in the try block.
                if(myReader != null && !myReader.IsClosed)
                {
                    myReader.Close();
                }
            }


            if (giList.Count > 0)
            {
                retVal.Result = giList.ToArray();
            }

            return retVal;
        }

        /// <summary>
        /// Looks up one group by exact name and returns null when no row matches. When
        /// bMitGruppenOrdnerRechten is true it also fills OrdnerRechte through
        /// Rechte.GetGruppenRechte.
        /// </summary>
        public static GruppenInfo GetByName(string sName, OdbcConnection con, bool bMitGruppenOrdnerRechten)
        {
            GruppenInfo retVal = new GruppenInfo();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }

            // IsValidName rejects null, empty, apostrophe-containing and over-20-character names
            // before any database access.
            if (!IsValidName(sName))
            {
                retVal.Error = new CManageError("Der Parameter sName ist ungültig.");
                return retVal;
            }

            string sSQL = string.Empty;

            sSQL = "select NAME, BESCHR, RECHTE, INAKTIV " +
                   " from GRUPPE where NAME = ?";
            OdbcCommand mycmd = new OdbcCommand(sSQL, con);
            OdbcDataReader myReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                mycmd.Parameters.AddWithValue("", sName);
                myReader = mycmd.ExecuteReader();
                // Only the first matching row is read. Any further rows with the same name are
                // ignored.
                if (myReader.Read())
                {
                    retVal.NAME = myReader["NAME"].ToString();
                    retVal.BESCHR = myReader["BESCHR"].ToString();
                    retVal.RECHTE = CGlobaleRechte.GetObjectFromString(myReader["RECHTE"].ToString());
                    retVal.INAKTIV = (int) myReader["INAKTIV"];
                }
                else
                {
                    // Returning from inside the try still runs the finally block, so the reader is
                    // closed. This null result is how Delete, SetInaktiv, SetActive and
                    // CreateAutoUserGroup recognise a missing group.
                    return null;
                }

                // Checks the name as stored in the database, which may differ in length from the
                // queried value only if the database matches names loosely.
                if (!IsValid(retVal))
                {
                    retVal.Error = new CManageError(string.Format("GruppenInfo nicht validierbar."));
                }

                mycmd = null;
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError(string.Format("GruppenInfo kann nicht geliefert werden.\n{0}", ex.Message));
            }
            finally
            {
                if (myReader != null && !myReader.IsClosed)
                {
                    myReader.Close();
                }
            }

            // Folder rights are loaded only when the row was read and validated without error.
            if (retVal.Error == null)
            {
                if (bMitGruppenOrdnerRechten)
                {
                    // The folder-rights lookup uses the stored NAME and the same connection, which
                    // is already open at this point.
                    RechteInfos gRInfos = Rechte.GetGruppenRechte(retVal.NAME, con);
                    if (gRInfos.Error == null)
                    {
                        // A successful lookup with a null Result leaves OrdnerRechte at its
                        // default.
                        if (gRInfos.Result != null)
                        {
                            retVal.OrdnerRechte = gRInfos.Result;
                        }
                    }
                    else
                    {
                        retVal.Error = new CManageError(string.Format("OrdnerRechte konnten nicht gezogen weren.", Environment.NewLine, gRInfos.Error.ErrorMsg));
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Accepts any non-empty stored name of at most 20 characters. No character check is made.
        /// </summary>
        private static bool IsValid(GruppenInfo gi)
        {
            bool bRetVal = true;

            if (string.IsNullOrEmpty(gi.NAME) || gi.NAME.Length > 20)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Deleting a group first removes its membership rows and recalculates the global rights of
        /// every member, then removes the group's folder rights, then the group row. Returns null on success.
        /// </summary>
        public static CManageError Delete(string sName, OdbcConnection con)
        {
            CManageError cme = null;

            // The lookup does not load folder rights. It also opens the connection when it is
            // closed, before this method uses it again.
            GruppenInfo gIToDelete = Gruppe.GetByName(sName, con, false);

            if (gIToDelete != null && gIToDelete.Error == null)
            {
                //benutzer liste erstellen
                string sSQL = "select distinct BENKUERZEL from GRPBEN where GRPNAME =  ?";
                // The member list is read before the links are deleted, because after the delete
                // GRPBEN no longer records who belonged to the group.
                OdbcCommand mycmd = new OdbcCommand(sSQL, con);
                mycmd.Parameters.AddWithValue("", gIToDelete.NAME);

                OdbcDataReader myReader = null;

                try
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();

                    List<string> sUpdatedBenKKuerzel = new List<string>();

                    myReader = mycmd.ExecuteReader();
                    while (myReader.Read())
                    {
                        sUpdatedBenKKuerzel.Add(myReader["BENKUERZEL"].ToString());
                    }

                    // The reader is closed before the command is reused for the delete. Nulling it
                    // keeps the finally block from touching it again.
                    myReader.Close();
                    myReader = null;

                    string delMsg = string.Empty;
                    // Clears the GRPNAME parameter of the select before the delete adds its own.
                    mycmd.Parameters.Clear();
                    // The membership rows are removed before the rights are recalculated.
                    mycmd.CommandText = "delete from GRPBEN where GRPNAME = ?";
                    mycmd.Parameters.AddWithValue("", sName);
                    mycmd.ExecuteNonQuery();

                    // i is declared outside the loop, so after a break it still holds the index of
                    // the failing member, and the rollback loop starts there. Example: members A,
                    // B and C, where the recalculation for B fails: i is 1, the links of B and C
                    // are inserted again, and A keeps the rights recalculated without this group.
                    int i = 0;
                    for (; i < sUpdatedBenKKuerzel.Count; i++)
                    {
                        // A non-null result is treated as a failure. The recalculation runs after
                        // the links are gone, so it computes each member's rights without this
                        // group.
                        CManageError cmeTemp = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sUpdatedBenKKuerzel[i], con, false);

                        if (cmeTemp != null)
                        {
                            string sAffectedUsers = string.Format("Betroffene Benutzer mit Kürzel: {0}", sUpdatedBenKKuerzel[i]);

                            // Lists the failing member and every member after it, since their
                            // rights were not recalculated. Example: members A, B, C and D, with B
                            // failing, gives "B ,C ,D".
                            for (int j = (i + 1); j < sUpdatedBenKKuerzel.Count; j++)
                            {
                                sAffectedUsers += string.Format(" ,{0}", sUpdatedBenKKuerzel[j]);
                            }
                            
                            cme = new CManageError(string.Format("Gruppe konnte nicht gelöscht werden.{0}- Benutzerrechte konnten nich berechnet werden.{0} -{1}", Environment.NewLine ,sAffectedUsers));      
                            break;
                        }

                    }

                    // rollback if an error occured
                    if (cme != null)
                    {
                        // The links of the failing member and of every member after it are restored.
                        for (int j = i; j < sUpdatedBenKKuerzel.Count; j++)
                        {
                           mycmd.Parameters.Clear();
                           mycmd.CommandText = "insert into GRPBEN (GRPNAME, BENKUERZEL) VALUES (?,?)";
                           mycmd.Parameters.AddWithValue("", sName);
                           mycmd.Parameters.AddWithValue("", sUpdatedBenKKuerzel[j]);
                           mycmd.ExecuteNonQuery();
                        }
                    }

                    // Folder rights are removed only when every member recalculated successfully.
                    // After a rollback the group stays complete apart from the links of members
                    // before the failing one.
                    if (cme == null)
                    {
                        // The unchecked variant is used because GetByName has already validated
                        // the name and found the row.
                        CManageError cmeTemp = Rechte.DeleteGruppenRechteWithoutParamCheck(sName, con);
                        if (cmeTemp != null)
                        {
                            cme = new CManageError(string.Format("Gruppe konnte nicht gelöscht werden.{0} -{1}", Environment.NewLine, cmeTemp.ErrorMsg));
                        }
                    }

                    // The GRUPPE row is removed last, after its links and folder rights, so
                    // nothing left behind refers to a group that is gone.
                    if (cme == null)
                    {
                        //gruppe löschen
                        mycmd.Parameters.Clear();
                        mycmd.CommandText = "delete from GRUPPE where NAME = ?";
                        mycmd.Parameters.AddWithValue("", gIToDelete.NAME);
                        mycmd.ExecuteNonQuery();
                    }
                    


                   

                }
                catch (Exception ex)
                {
                    // The error object is built, but the rethrow means the caller receives the
                    // exception, not this CManageError.
                    cme = new CManageError(string.Format("GruppenInfo konnte nicht gelöscht werden.\n{0}", ex.Message));
                    throw;
                }
                finally
                {
                    if (myReader != null && !myReader.IsClosed)
                    {
                        myReader.Close();
                    }
                }
            }
            else
            {
                // A null lookup means that no group has this name. Otherwise the lookup's own
                // error text is passed on.
                string errMsg = (gIToDelete == null) ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gIToDelete.Error.ErrorMsg;
                cme = new CManageError(string.Format("GruppenInfo konnte nicht gelöscht werden.\n{0}", errMsg));
            }

            return cme;
        }

        /// <summary>
        /// Deactivation sets INAKTIV = 1 first, then recalculates each member's rights, and resets
        /// INAKTIV = 0 if a recalculation fails. Members already processed keep their new rights if
        /// a later one fails.
        /// </summary>
        public static CManageError SetInaktiv(string sName, OdbcConnection con)
        {
            CManageError cme = null;

            // Uses the same lookup-then-act pattern as Delete. A missing group or a lookup error
            // goes to the else branch below.
            GruppenInfo gIToSetInaktiv = Gruppe.GetByName(sName, con, false);

            if (gIToSetInaktiv != null && gIToSetInaktiv.Error == null)
            {
                //benutzer liste erstellen
                string sSQL = "select distinct BENKUERZEL from GRPBEN where GRPNAME =  ?";
                // The members are read before the flag changes so that each one can be
                // recalculated afterwards.
                OdbcCommand mycmd = new OdbcCommand(sSQL, con);
                mycmd.Parameters.AddWithValue("", gIToSetInaktiv.NAME);

                OdbcDataReader myReader = null;

                try
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();

                    List<string> sUpdatedBenKKuerzel = new List<string>();

                    myReader = mycmd.ExecuteReader();
                    while (myReader.Read())
                    {
                        sUpdatedBenKKuerzel.Add(myReader["BENKUERZEL"].ToString());
                    }

                    myReader.Close();
                    myReader = null;

                    mycmd.Parameters.Clear();
                    // The flag is set before the recalculation, so each member's rights are
                    // computed with the group already inactive.
                    mycmd.CommandText = "update GRUPPE SET INAKTIV = 1 where NAME = ?";
                    mycmd.Parameters.AddWithValue("", gIToSetInaktiv.NAME);
                    mycmd.ExecuteNonQuery();

                    // Stops at the first failing member. Example: members A, B and C, with B
                    // failing: A keeps rights that exclude the group, while B and C are not
                    // recalculated, and the flag goes back to 0.
                    for (int i = 0; i < sUpdatedBenKKuerzel.Count; i++)
                    {
                        CManageError cmeTemp = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sUpdatedBenKKuerzel[i], con, false);

                        if (cmeTemp != null)
                        {
                            string sAffectedUsers = string.Format("Betroffene Benutzer mit Kürzel: {0}", sUpdatedBenKKuerzel[i]);

                            for (int j = (i + 1); j < sUpdatedBenKKuerzel.Count; j++)
                            {
                                sAffectedUsers += string.Format(" ,{0}", sUpdatedBenKKuerzel[j]);
                            }

                            // Unlike the Delete message, this one also includes the error text
                            // from the failed recalculation.
                            cme = new CManageError(string.Format("Gruppe konnte nicht deaktiviert werden.{0}- Systembenutzerrechte konnten nich berechnet werden.{0} -{1} {0}{2}", Environment.NewLine, sAffectedUsers, cmeTemp.ErrorMsg));
                            break;
                        }

                    }

                    if (cme != null)
                    {
                        mycmd.Parameters.Clear();
                        // The group row is kept; only the flag changes back to active.
                        mycmd.CommandText = "update GRUPPE SET INAKTIV = 0 where NAME = ?";
                        mycmd.Parameters.AddWithValue("", gIToSetInaktiv.NAME);
                        mycmd.ExecuteNonQuery();
                    }
                    

                }
                catch (Exception ex)
                {
                    cme = new CManageError(string.Format("GruppenInfo konnte nicht deaktiviert werden.\n{0}", ex.Message));
                    // As in Delete, the rethrow means the caller gets the exception, not the
                    // CManageError built here.
                    throw;
                }
                finally
                {
                    if (myReader != null && !myReader.IsClosed)
                    {
                        myReader.Close();
                    }
                }
            }
            else
            {
                string errMsg = (gIToSetInaktiv == null) ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gIToSetInaktiv.Error.ErrorMsg;
                cme = new CManageError(string.Format("GruppenInfo konnte nicht deaktiviert werden.\n{0}", errMsg));
            }

            return cme;
        }

        /// <summary>
        /// Clears the inactive flag. No member rights are recalculated here, unlike in SetInaktiv.
        /// </summary>
        public static CManageError SetActive(string sName, OdbcConnection con)
        {
            CManageError cme = null;

            // This lookup also opens the connection when needed, which is the only reason the
            // ExecuteNonQuery below finds it open, since this method has no Open call of its own.
            GruppenInfo gIToSetActive = Gruppe.GetByName(sName, con, false);

            if (gIToSetActive != null && gIToSetActive.Error == null)
            {
                string sSQL = "update GRUPPE SET INAKTIV = 0 where NAME = ?";
                OdbcCommand mycmd = new OdbcCommand(sSQL, con);
                mycmd.Parameters.AddWithValue("", gIToSetActive.NAME);
                // Not wrapped in a try block, so a database error reaches the caller as an
                // exception.
                mycmd.ExecuteNonQuery();
            }
            else
            {
                string errMsg = (gIToSetActive == null) ? string.Format("Die Gruppe '{0}' existiert nicht.", sName) : gIToSetActive.Error.ErrorMsg;
                cme = new CManageError(string.Format("GruppenInfo konnte nicht aktiviert werden.\n{0}", errMsg));
            }

            return cme;
        }

        /// <summary>
        /// Checks the arguments, confirms that the group and the user exist and that no link exists
        /// yet, inserts the link, recalculates the user's rights, and deletes the link again if
        /// anything failed.
        /// </summary>
        public static CManageError AddUser(string sGruppenName, string sBenKuerzel, OdbcConnection con)
        {
            CManageError cme = null;
            if (con == null)
            {
                cme = new CManageError(string.Format("Der Parameter con ist null."));
                return cme;
            }

            if (!IsValidName(sGruppenName))
            {
                cme = new CManageError(string.Format("Der Parameter sGruppenName ist ungültig."));
                return cme;
            }

            // User.KurzelIsValid decides what counts as a valid user code. This method does not
            // check the code's format itself.
            if (!User.KurzelIsValid(sBenKuerzel))
            {
                cme = new CManageError(string.Format("Der Parameter sBenKuerzel ist ungültig."));
                return cme;
            }

            string sSQL = "select count(*) from GRUPPE where NAME = ?";
            OdbcCommand mycmd = new OdbcCommand(sSQL, con);
            mycmd.Parameters.AddWithValue("", sGruppenName);

            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                int iRetVal = -1;

                object dbVal = mycmd.ExecuteScalar();

                // Only a count of exactly 0 marks the group as missing. A null or unparsable
                // result is not treated as missing, and processing continues.
                if (dbVal != null && int.TryParse(dbVal.ToString(), out iRetVal) && iRetVal == 0)
                {
                    cme = new CManageError(string.Format("Die Gruppe '{0}' existiert nicht.", sGruppenName));
                }

                // Each later step runs only when no earlier check set cme, so the first failure
                // decides the message.
                if (cme == null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);

                    iRetVal = -1;
                    dbVal = mycmd.ExecuteScalar();

                    if (dbVal != null && int.TryParse(dbVal.ToString(), out iRetVal) && iRetVal == 0)
                    {
                        cme = new CManageError(string.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.", sBenKuerzel));
                    }
                }

                if (cme == null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "select count(*) from GRPBEN where BENKUERZEL = ? AND GRPNAME = ?";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);
                    mycmd.Parameters.AddWithValue("", sGruppenName);

                    iRetVal = -1;
                    dbVal = mycmd.ExecuteScalar();

                    // An existing link returns at once, before the insert, the recalculation and
                    // the rollback delete, so that link is left untouched.
                    if (dbVal != null && int.TryParse(dbVal.ToString(), out iRetVal) && iRetVal > 0)
                    {
                        cme = new CManageError(string.Format("Die Verknüpfung zwischen Benutzer und Gruppe existiert schon.", sBenKuerzel));
                        return cme;
                    }
                }
                
                if (cme == null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "insert into GRPBEN (GRPNAME, BENKUERZEL) VALUES (?,?)";
                    mycmd.Parameters.AddWithValue("", sGruppenName);
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);
                    mycmd.ExecuteNonQuery();
                }

                // Runs even when an existence check failed above. Nothing was inserted in that
                // case, and the user's rights are still recalculated.
                CManageError cmeTemp = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sBenKuerzel, con, false);
                if (cmeTemp != null)
                {
                    cme = new CManageError(string.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' nicht hizugefügt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, cmeTemp.ErrorMsg));
                }

                // Removes the link after a failed existence check or recalculation, so a failed
                // call does not leave the user in the group.
                if (cme != null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "delete from GRPBEN where  BENKUERZEL = ? AND GRPNAME = ?";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);
                    mycmd.Parameters.AddWithValue("", sGruppenName);
                    mycmd.ExecuteNonQuery();
                }
            }
            catch(Exception ex)
            {
                // Any exception is reported as an error without a rollback, so a link inserted
                // just before the failure can remain.
                cme = new CManageError(string.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' nicht hizugefügt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, ex.Message));
                return cme;
            }

            return cme;
        }

        /// <summary>
        /// Example: "Auto_Beispielna_ABC" (19 characters) passes, while "O'Name" fails because of
        /// the apostrophe, as does any name of 21 or more characters. GetAutoGroupName replaces
        /// apostrophes so that auto group names pass this check.
        /// </summary>
        public static bool IsValidName(string sName)
        {
            if (string.IsNullOrEmpty(sName))
            {
                return false;
            }

            bool retval = true;

            if (sName.Contains("'") || sName.Length > 20)
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Mirrors AddUser: it checks the arguments, the group, the user and the link, deletes the
        /// link, recalculates the user's rights, and re-inserts the link if the recalculation
        /// fails.
        /// </summary>
        public static CManageError RemoveUser(string sGruppenName, string sBenKuerzel, OdbcConnection con)
        {
            CManageError cme = null;
            if (con == null)
            {
                cme = new CManageError(string.Format("Der Parameter con ist null."));
                return cme;
            }

            if (!IsValidName(sGruppenName))
            {
                cme = new CManageError(string.Format("Der Parameter sGruppenName ist ungültig."));
                return cme;
            }

            if (!User.KurzelIsValid(sBenKuerzel))
            {
                cme = new CManageError(string.Format("Der Parameter sBenKuerzel ist ungültig."));
                return cme;
            }

            string sSQL = "select count(*) from GRUPPE where NAME = ?";
            OdbcCommand mycmd = new OdbcCommand(sSQL, con);
            mycmd.Parameters.AddWithValue("", sGruppenName);
            OdbcDataReader myReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                int iRetVal = -1;

                object dbVal = mycmd.ExecuteScalar();

                // As in AddUser, only a parsed count of 0 marks the group as missing.
                if (dbVal != null && int.TryParse(dbVal.ToString(), out iRetVal) && iRetVal == 0)
                {
                    cme = new CManageError(string.Format("Die Gruppe '{0}' existiert nicht.", sGruppenName));
                }

                if (cme == null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);

                    iRetVal = -1;
                    dbVal = mycmd.ExecuteScalar();

                    if (dbVal != null && int.TryParse(dbVal.ToString(), out iRetVal) && iRetVal == 0)
                    {
                        cme = new CManageError(string.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.", sBenKuerzel));
                    }
                }

                if (cme == null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "select count(*) from GRPBEN where BENKUERZEL = ? AND GRPNAME = ?";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);
                    mycmd.Parameters.AddWithValue("", sGruppenName);

                    iRetVal = -1;
                    dbVal = mycmd.ExecuteScalar();

                    // A missing link sets cme. The recalculation below still runs, but nothing is
                    // deleted or re-inserted.
                    if (dbVal != null && int.TryParse(dbVal.ToString(), out iRetVal) && iRetVal == 0)
                    {
                        cme = new CManageError(string.Format("Die Verknüpfung zwischen Benutzer und Gruppe existiert nicht.", sBenKuerzel));
                    }
                }

                if (cme == null)
                {
                    mycmd.Parameters.Clear();
                    mycmd.CommandText = "delete from GRPBEN where  BENKUERZEL = ? AND GRPNAME = ?";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);
                    mycmd.Parameters.AddWithValue("", sGruppenName);
                    mycmd.ExecuteNonQuery();

                }

                // True only when all three existence checks passed and the delete above ran. This
                // decides whether the rollback may insert the row again.
                bool bLinkDeleted = (cme == null);
                // Runs after the delete, so the user's rights are computed without this group.
                CManageError cmeTemp = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sBenKuerzel, con, false);
                if (cmeTemp != null)
                {
                    cme = new CManageError(string.Format("Der Benutzer '{0}' konnte aus Gruppe '{1}' nicht enfernt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, cmeTemp.ErrorMsg));
                }

                // The link is re-inserted only when this call deleted it.
                if (cme != null && bLinkDeleted)
                {
                    mycmd.Parameters.Clear();
                    // The columns are listed in a different order from the insert in AddUser, but
                    // the values are bound in the same order as the columns, so the same row
                    // results.
                    mycmd.CommandText = "insert into GRPBEN (BENKUERZEL, GRPNAME) values(?,?)";
                    mycmd.Parameters.AddWithValue("", sBenKuerzel);
                    mycmd.Parameters.AddWithValue("", sGruppenName);
                    mycmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                cme = new CManageError(string.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' nicht enfernt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, ex.Message));
                return cme;
            }
            finally
            {
                if (myReader != null && !myReader.IsClosed)
                {
                    myReader.Close();
                }
            }

            return cme;
        }

        /// <summary>
        /// With bComplement true, returns the groups the user does not belong to. With false,
        /// returns the groups the user does belong to. Result is left unset when nothing matches.
        /// </summary>
        private static GruppenInfos GetByUser(string sUserKuerzel, bool bComplement, OdbcConnection con)
        {
            GruppenInfos retVal = new GruppenInfos();

            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }

            if (!User.KurzelIsValid(sUserKuerzel))
            {
                retVal.Error = new CManageError("Der Parameter sUserKuerzel ist ingültig.");
                return retVal;
            }

            List<GruppenInfo> giList = new List<GruppenInfo>();
            string sSQL = string.Empty;

            if(bComplement)
            {
               // The complement query has no ORDER BY, so its rows come back in whatever order the
               // database returns them.
               sSQL = string.Format("\r\n" +
                    "select NAME, BESCHR, RECHTE, INAKTIV\r\n" +
                    "from GRUPPE\r\n" +
                    "where NAME not in (select GRPNAME from GRPBEN where  GRPBEN.BENKUERZEL = ?)"); 
            }
            else
            {
                // The user filter is placed in the join condition, so only GRPBEN rows for this
                // user are joined, and each group appears once per matching link row.
                sSQL = string.Format("\r\n" + 
                    "select NAME, BESCHR, RECHTE, INAKTIV, GRPBEN.BENKUERZEL  \r\n" +
                    "from GRUPPE join GRPBEN on (GRUPPE.NAME = GRPBEN.GRPNAME and GRPBEN.BENKUERZEL = ?) \r\n" +
                    "ORDER BY NAME");
            }

            OdbcCommand mycmd = new OdbcCommand(sSQL, con);
            // Both query texts contain exactly one marker, so this single parameter serves either
            // branch.
            mycmd.Parameters.AddWithValue("", sUserKuerzel);

            OdbcDataReader myReader = null;

            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                myReader = mycmd.ExecuteReader();

                while (myReader.Read())
                {
                    GruppenInfo giTemp = new GruppenInfo();
                    giTemp.NAME = myReader["NAME"].ToString();
                    giTemp.BESCHR = myReader["BESCHR"].ToString();
                    giTemp.RECHTE = CGlobaleRechte.GetObjectFromString(myReader["RECHTE"].ToString());
                    giTemp.INAKTIV = (int) myReader["INAKTIV"];
                    giList.Add(giTemp);
                }

                myReader.Close();
            }
            catch (Exception tEx)
            {
                // As in GetAll, rows read before the exception are still returned in Result next
                // to the Error.
                retVal.Error = new CManageError(string.Format("Fehler beim erstellen GruppenInfos. {0}{1}", Environment.NewLine, tEx.Message));
            }
            finally
            {
               if( myReader != null && !myReader.IsClosed)
               {
                myReader.Close();
               }
            }

            if (giList.Count > 0)
            {
                retVal.Result = giList.ToArray();
            }

            return retVal;
        }


        /// <summary>
        /// Groups the user is not a member of, for example to offer them for joining.
        /// </summary>
        public static GruppenInfos GetByNotIncludetUser(string sUserKuerzel, OdbcConnection con)
        {
            return GetByUser(sUserKuerzel, true, con);
        }

        /// <summary>
        /// Groups the user is currently a member of, ordered by name.
        /// </summary>
        public static GruppenInfos GetByIncludetUser(string sUserKuerzel, OdbcConnection con)
        {
            return GetByUser(sUserKuerzel, false, con);
        }

        /// <summary>
        /// Builds the auto group name, looks the group up together with its folder rights, creates
        /// it or adjusts its global rights, and finally links the user to it. A lookup error is
        /// returned at once without creating anything or adding the user.
        /// </summary>
        public static GruppenInfo CreateAutoUserGroup(string herstellerID, string strInternKuerzel, string strUserName, bool bSBAFlag, OdbcConnection conn)
        {
            string sAutoGroupName = GetAutoGroupName(strInternKuerzel, strUserName);
            GruppenInfo giTemp = Gruppe.GetByName(sAutoGroupName, conn, true);

            if(giTemp != null && giTemp.Error != null)
            {
                return giTemp; 
            }

            // GetByName returns null only when no row has this name, so null here means the group
            // still has to be created.
            bool bAutoGroupExists = (giTemp != null);
            

            // An existing group with bSBAFlag false skips the rights logic completely; only the
            // AddUser call below runs.
            if (!bAutoGroupExists || bSBAFlag)
            {

                GlobaleRechteInfo tempRight;
                if (bAutoGroupExists)
                {
                    // The stored rights are the starting point, so flags not set below, such as
                    // CanStartArchivManager, keep their stored values.
                    tempRight = CGlobaleRechte.GetObjectFromString(CGlobaleRechte.GetStringFromObject(giTemp.RECHTE));
                }
                else
                {
                    // Only a new group gets the archive manager and user manager start rights
                    // explicitly turned off.
                    tempRight = new GlobaleRechteInfo();
                    tempRight.CanStartArchivManager = false;
                    tempRight.CanStartBenutzerManager = false;
                }

                // These client start rights and the document rights that follow are switched on in
                // both the create and the update path.
                tempRight.CanStartUnides = true;
                tempRight.CanStartUnicapture = true;
                tempRight.CanStartUniView = true;

                tempRight.CanEdit = true;
                tempRight.CanExport = true;
                tempRight.CanPrint = true;
                tempRight.CanDmsExport = true;
                tempRight.CanSendAsEMail = true;

                // Without the flag, the web capture, web description, web view and web workflow
                // rights are on and web administration is off. With the flag, only web view, web
                // administration and web workflow are on.
                if (!bSBAFlag)
                {
                    tempRight.CanStartWebUnicapture = true;
                    tempRight.CanStartWebUnides = true;
                    tempRight.CanStartWebUniView = true;
                    tempRight.CanStartWebVerwaltung = false;
                    tempRight.CanStartWebWorkflow = true;
                }
                else
                {
                    tempRight.CanStartWebUnicapture = false;
                    tempRight.CanStartWebUnides = false;
                    tempRight.CanStartWebUniView = true;
                    tempRight.CanStartWebVerwaltung = true;
                    tempRight.CanStartWebWorkflow = true;
                }

                if (!bAutoGroupExists)
                {
                    // The description is null, so it is stored as SQL NULL. giTemp is replaced by
                    // the Create result, which carries Error when, for example, the name is longer
                    // than 20 characters; that error is returned after AddUser.
                    giTemp = Gruppe.Create(sAutoGroupName, null, tempRight, conn);
                }

                else if (CGlobaleRechte.GetStringFromObject(tempRight) != CGlobaleRechte.GetStringFromObject(giTemp.RECHTE))
                {
                    // update
                    CGlobaleRechte.UpdateGlobaleRechte(sAutoGroupName, tempRight, conn);
                }
            }

            // benutzer hinzufügen
            Gruppe.AddUser(sAutoGroupName, strInternKuerzel, conn);
            // The result of AddUser is not checked. For an existing group whose rights were
            // updated above, the returned object still holds the RECHTE read before the update.
            return giTemp;
        }

        /// <summary>
        /// Builds "Auto_" + the first 10 characters of the user name + "_" + the user code.
        /// Example: user name "Beispielname" and code "ABC" give "Auto_Beispielna_ABC" (19
        /// characters). With the 20-character limit, a code longer than 4 characters combined with
        /// a long user name produces a name that Create rejects.
        /// </summary>
        public static string GetAutoGroupName(string strUserKuerzel, string strUserName)
        {
            // Apostrophes become backticks because IsValidName rejects names that contain an
            // apostrophe. A null user name throws here.
            string sTemp = strUserName.Replace("'", "`");
            if (sTemp.Length > 10)
            {
                sTemp = sTemp.Substring(0, 10);
            }
            string sAutoGroupName = string.Format("Auto_{0}_{1}", sTemp, strUserKuerzel);
            return sAutoGroupName;
        }

        /// <summary>
        /// Decides whether a group name follows the auto group pattern and, if so, whether its user
        /// has a positive MBF value with matching rights in MANDANTENRECHTE. Names that do not
        /// match the pattern give false without Error.
        /// </summary>
        public static BoolResult IsMBFAutoGruppe(string sGruppenName, OdbcConnection con)
        {
            BoolResult retVal = new BoolResult();
            if (!IsValidName(sGruppenName))
            {
                retVal.Error = new CManageError("Der Parameter sGruppenName ist ungültig.");
                return retVal;
            }
 
            // Example: for "Auto_Beispielna_ABC" the last underscore is at index 15, so iLenght is
            // 19 - 15 - 1 = 3 and the code is "ABC".
            int idx = sGruppenName.LastIndexOf('_');
            int iLenght = sGruppenName.Length - idx - 1;
            // An index of 5 or less means the only underscore found is the one at index 4 in
            // "Auto_", or one directly after it. A code shorter than 2 characters is also
            // rejected. Since idx is greater than 5, the name has at least 7 characters, so
            // Substring(0, 5) below cannot fail.
            if (idx <= 5 || iLenght < 2)
            {
                retVal.Result = false;
                return retVal;
            }
            string sKuerzel = sGruppenName.Substring(idx + 1, iLenght);

            if (! string.Equals(sGruppenName.Substring(0, 5) , "Auto_") || !User.KurzelIsValid(sKuerzel))
            {
                retVal.Result = false;
                return retVal;
            }



            // The inner join returns a row only when MANDANTENRECHTE holds an entry for the user's
            // own MBF value as MANDANT, so a user without such rights counts as not found.
            string sSQLMBFExists = 
                "select MBF  \r\n" +
                " FROM BENUTZER b\r\n" +
                "  inner join MANDANTENRECHTE mr on (mr.MANDANT = b.MBF and mr.KUERZEL = b.KUERZEL) \r\n" +
                "  where b.KUERZEL = ?\r\n" +
                "            ";
            OdbcCommand mycmd;
            try
            {
                // The using blocks dispose of the command and the reader on every return path,
                // including the early returns inside them.
                using (mycmd = new OdbcCommand(sSQLMBFExists, con))
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();

                    mycmd.Parameters.AddWithValue("", sKuerzel);
                    using (OdbcDataReader myReader = mycmd.ExecuteReader())
                    {
                        if (!myReader.Read())
                        {
                            retVal.Result = false; // eigentlich ein Fehler, da es eine Autogruppe ist aber der Benutzer existiert nicht
                            return retVal;
                        }

                        int iMBFTemp = 0;
                        // Only a non-NULL MBF that parses to an integer above 0 gives true.
                        // Example: MBF 3 gives true, while 0, NULL or a non-numeric value gives
                        // false.
                        if (!myReader.IsDBNull(myReader.GetOrdinal("MBF")) && int.TryParse(myReader["MBF"].ToString(), out iMBFTemp) && iMBFTemp > 0)
                        {
                            retVal.Result = true; // Ist MBF Autogruppe
                            return retVal;
                        }
                        else
                        {
                            retVal.Result = false; // Ist keine MBF Autogruppe
                        }
                    }
                }

            }
            catch (Exception exe)
            {
                // Any database error gives false together with Error, so callers must check Error
                // before trusting a false Result.
                retVal.Result = false;
                retVal.Error = new CManageError(exe.Message);
            }

            return retVal;
        }
    }     
}
