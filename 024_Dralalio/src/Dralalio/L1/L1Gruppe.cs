/*
 * Creates and reads rows of the GRUPPE table and links users to groups through GRPBEN, over an
 * ODBC connection the caller passes in. Each public method checks its arguments first, opens the
 * connection only if it is closed, and reports problems through an L1CManageError instead of
 * throwing. Group rights travel as GlobaleRechteInfo objects, and L1CGlobaleRechte converts them
 * to and from the RECHTE string. IsValidName and L1User.KurzelIsValid check group names and user
 * Kuerzel before any SQL runs in GetByName and AddUser, and GetAutoGroupName builds a group name
 * from a user's name and Kuerzel.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace Dralalio.L1
{
    #region L1Gruppe
    public class L1Gruppe
    {
        #region public static methods

        #region Create
        /// <summary>
        /// Validates the arguments, checks that no group with this name exists, then inserts the
        /// row. The returned object is never null and reports failure only through its Error
        /// property; once validation passes, NAME and BESCHR are already set.
        /// </summary>
        public static L1GruppenInfo Create(string sName, string sBeschreibung, string sRechte, OdbcConnection con)
        {
       
            bool bError = false;
            L1GruppenInfo guInfoResult = new L1GruppenInfo();

            string strErrBasisMsg = "Das GruppenInfo Objekt kann nicht erstellt werden.";
            string strSql = string.Empty;


            // The name is checked before the connection, so an empty name is reported even when
            // con is null.
            if (string.IsNullOrEmpty(sName))
            {
                string strErrMsg = string.Format("Der Parameter darf nicht leer sein.",
                    L1CDefines.GRP_NAME_DB_MAX_LEN);
                guInfoResult.Error = new L1CManageError(string.Format
                                                ("{0} Ungültiger Parameter sName. {1}", strErrBasisMsg, strErrMsg));
                return guInfoResult;
            }

            if (sName.Length > L1CDefines.GRP_NAME_DB_MAX_LEN)
            {
                string strErrMsg = string.Format("Erlaubt sind maximal {0} Zeichen.",
                    L1CDefines.GRP_NAME_DB_MAX_LEN);
                guInfoResult.Error = new L1CManageError(string.Format("{0} Ungültiger Parameter sName. {1}",
                    strErrBasisMsg, strErrMsg));
                return guInfoResult;
            }
            
            // Wenn Connection == null
            if (con == null || (!string.IsNullOrEmpty(sBeschreibung)
                && sBeschreibung.Length > L1CDefines.GRP_BESCHR_DB_MAX_LEN)
                || (!string.IsNullOrEmpty(sRechte) 
                && sRechte.Length > L1CDefines.GRP_RECHTE_DB_MAX_LEN))
            {
                // A null connection, a description over 255 characters and a rights string over
                // 255 characters all produce the same generic message; a null or empty description
                // or rights string passes this check.
                guInfoResult.Error = new L1CManageError(string.Format("{0} Ungültige Parameter.", strErrBasisMsg));
                return guInfoResult;
            }

            guInfoResult.NAME = sName;
            guInfoResult.BESCHR = sBeschreibung;
            // A rights string shorter than 10 characters, including null, is replaced by an
            // all-false GlobaleRechteInfo, so the stored RECHTE becomes 255 '0' characters. A
            // valid string is also normalised: only the 16 known positions survive the round trip
            // through GetStringFromObject.
            if (L1CGlobaleRechte.IsValidGlobaleRechte(sRechte))
            {
                guInfoResult.RECHTE = L1CGlobaleRechte.GetObjectFromString(sRechte);
            }
            else
            {
                guInfoResult.RECHTE = new GlobaleRechteInfo();
            }

            OdbcCommand odbcCmd = new OdbcCommand(
                        "select count(NAME) from GRUPPE where NAME = ?", con);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                odbcCmd.Parameters.AddWithValue("", guInfoResult.NAME);
                object objResult = odbcCmd.ExecuteScalar();
                // count starts at -1. A null scalar keeps -1, and an unparsable one becomes 0
                // through TryParse; both fail the check and get the generic message. A count of 1
                // gives the "already exists" message, and a count of 2 or more also falls back to
                // the generic text.
                int count = -1;
                if (objResult == null || !int.TryParse(objResult.ToString(), out count)
                    || count > 0)
                {
                    guInfoResult.Error = new L1CManageError();
                    guInfoResult.Error.ErrorMsg = count == 1 
                        ? (string.Format("Gruppe mit dem Namen '{0}' existiert schon.", guInfoResult.NAME))
                        : "GruppenInfo kann nicht erstellt werden.";
                    bError = true;
                }

                if (!bError)
                {
                    odbcCmd.Parameters.Clear();
                    odbcCmd.CommandText = "INSERT INTO GRUPPE(NAME, BESCHR, RECHTE) VALUES (?,?,?)";
                    odbcCmd.Parameters.AddWithValue("", guInfoResult.NAME);
                    // A null or empty description is written as SQL NULL, not as an empty string.
                    if (string.IsNullOrEmpty(guInfoResult.BESCHR))
                    {
                        odbcCmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    else
                    {
                        odbcCmd.Parameters.AddWithValue("", guInfoResult.BESCHR);
                    }
                    odbcCmd.Parameters.AddWithValue("", L1CGlobaleRechte.GetStringFromObject(guInfoResult.RECHTE));
                    odbcCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // A database error replaces any earlier Error with the exception message and
                // leaves the partly filled object in place.
                guInfoResult.Error = new L1CManageError();
                guInfoResult.Error.ErrorMsg = string.Format("GrupenInfo kann nicht erstellt werden. \n\n{0}",
                    ex.Message);
                bError = true;
            }

            return guInfoResult;
        }
        #endregion


        #region GetByName
        /// <summary>
        /// Returns null, not an object with Error, when no group row matches the name, so callers
        /// must test for null before reading Error.
        /// </summary>
        public static L1GruppenInfo GetByName(string sName, OdbcConnection con)
        {
            L1GruppenInfo gruInfoResult = new L1GruppenInfo();
            if (con == null)
            {
                gruInfoResult.Error = new L1CManageError("Der Parameter con ist null.");
                return gruInfoResult;
            }

            // IsValidName rejects empty names, names containing an apostrophe and names over 20
            // characters before any query runs.
            if (!IsValidName(sName))
            {
                gruInfoResult.Error = new L1CManageError("Der Parameter sName ist ungültig.");        
                return gruInfoResult;
            }
            
            string strSql = string.Empty;
            OdbcCommand odbcCmd = new OdbcCommand(
                "select NAME, BESCHR, RECHTE, INAKTIV " +
                " from GRUPPE where NAME = ?", con);
            
            OdbcDataReader odbcDataReader = null;

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                odbcCmd.Parameters.AddWithValue("", sName);
                odbcDataReader = odbcCmd.ExecuteReader();
                if (odbcDataReader.Read())
                {
                    gruInfoResult.NAME = odbcDataReader["NAME"].ToString();
                    // A NULL BESCHR reads as an empty string through DBNull.ToString.
                    gruInfoResult.BESCHR = odbcDataReader["BESCHR"].ToString();
                    // A NULL or too short RECHTE value gives a GlobaleRechteInfo with its own
                    // Error set, while the group's Error stays null.
                    gruInfoResult.RECHTE = L1CGlobaleRechte.GetObjectFromString(odbcDataReader["RECHTE"].ToString());
                    // The direct cast needs INAKTIV to come back as a boxed Int32; a NULL or
                    // another numeric type throws InvalidCastException, which the catch turns into
                    // an Error on the partly filled object.
                    gruInfoResult.INAKTIV = (int)odbcDataReader["INAKTIV"];
                }
                else
                {
                    gruInfoResult = null;
                    return gruInfoResult;
                }

                if (!IsValid(gruInfoResult))
                {
                    gruInfoResult.Error = new L1CManageError(
                        string.Format("GruppenInfo nicht validierbar.")); 
                }

                odbcCmd = null;
            }
            catch (Exception ex)
            {
                gruInfoResult.Error = new L1CManageError(
                    string.Format("GruppenInfo kann nicht geliefert werden.\n{0}", ex.Message));
            }
            finally
            {
                // The reader is closed here on every path, including the not-found return and
                // exceptions, because finally runs before those returns complete.
                if (odbcDataReader != null && !odbcDataReader.IsClosed)
                {                   
                    odbcDataReader.Close();
                }
            }

            return gruInfoResult;
        }

        /// <summary>
        /// True only when NAME is non-empty and at most GRP_NAME_DB_MAX_LEN (20) characters long.
        /// </summary>
        private static bool IsValid(L1GruppenInfo gi)
        {
            bool bIsValid = true;
            if (string.IsNullOrEmpty(gi.NAME) || gi.NAME.Length > L1CDefines.GRP_NAME_DB_MAX_LEN)
            {
                bIsValid = false;
            }

            return bIsValid;
        }
        #endregion


        
        /// <summary>
        /// Checks that the group and the user exist and that the pair is not linked yet, then
        /// inserts a GRPBEN row; returns null on success and an error object otherwise.
        /// </summary>
        public static L1CManageError AddUser(string sGruppenName, string sBenKuerzel, OdbcConnection con)
        {
            L1CManageError ccmError = null;
            if (con == null)
            {
                ccmError = new L1CManageError(string.Format("Der Parameter con ist null.")); 
                return ccmError;
            }

            if (!IsValidName(sGruppenName))
            {
                ccmError = new L1CManageError(string.Format("Der Parameter sGruppenName ist ungültig.")); 
                return ccmError;
            }

            if (!L1User.KurzelIsValid(sBenKuerzel))
            {
                ccmError = new L1CManageError(string.Format("Der Parameter sBenKuerzel ist ungültig."));
                return ccmError;
            }

            OdbcCommand odbcCmd = null;
            string strSql = string.Format("select count(*) from GRUPPE where NAME = ?");
            odbcCmd = new OdbcCommand(strSql, con);
            odbcCmd.Parameters.AddWithValue("", sGruppenName);

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                int iCount = -1;
                object objCount = odbcCmd.ExecuteScalar();
                // This check fails only on a parsed count of exactly 0; a null or unparsable
                // scalar leaves ccmError null, and the next step runs.
                if (objCount != null && int.TryParse(objCount.ToString(), out iCount)
                    && iCount == 0)
                {
                    ccmError = new L1CManageError(string.Format("Die Gruppe '{0}' existiert nicht.",
                        sGruppenName)); 
                }

                if (ccmError == null)
                {
                    odbcCmd.Parameters.Clear(); 
                    strSql = "select count(*) from BENUTZER where KUERZEL = ?";
                    odbcCmd.CommandText = strSql;
                    odbcCmd.Parameters.AddWithValue("", sBenKuerzel);
                    iCount = -1;
                    objCount = odbcCmd.ExecuteScalar();
                    if (objCount != null && int.TryParse(objCount.ToString(), out iCount)
                        && iCount == 0)
                    {
                        ccmError = new L1CManageError(string.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.",
                            sBenKuerzel)); 
                    }
                }

                if (ccmError == null)
                {
                    odbcCmd.Parameters.Clear();
                    strSql = "select count(*) from GRPBEN where BENKUERZEL = ? AND GRPNAME = ?";
                    odbcCmd.CommandText = strSql;
                    odbcCmd.Parameters.AddWithValue("", sBenKuerzel);
                    odbcCmd.Parameters.AddWithValue("", sGruppenName);
                    iCount = -1;
                    objCount = odbcCmd.ExecuteScalar();
                    if (objCount != null && int.TryParse(objCount.ToString(), out iCount)
                        && iCount > 0)
                    {
                        ccmError = new L1CManageError(string.Format("Die Verknüpfung zwischen Benutzer '{0}' "
                            + "und Gruppe '{1}' existiert schon.", sBenKuerzel, sGruppenName)); 
                        // This case returns at once, so the cleanup delete below never runs for an
                        // existing link.
                        return ccmError;
                    }
                }

                if (ccmError == null)
                {
                    odbcCmd.Parameters.Clear();
                    strSql = "insert into GRPBEN (GRPNAME, BENKUERZEL) VALUES (?,?)";
                    odbcCmd.CommandText = strSql;
                    odbcCmd.Parameters.AddWithValue("", sGruppenName);
                    odbcCmd.Parameters.AddWithValue("", sBenKuerzel);
                    odbcCmd.ExecuteNonQuery(); 
                }

                // An error reaches this point only when the group or the user was reported
                // missing; any GRPBEN row for the pair is then deleted before the error is
                // returned.
                if (ccmError != null)
                {
                    odbcCmd.Parameters.Clear();
                    strSql = "delete from GRPBEN where  BENKUERZEL = ? AND GRPNAME = ?";
                    odbcCmd.CommandText = strSql;
                    odbcCmd.Parameters.AddWithValue("", sBenKuerzel);
                    odbcCmd.Parameters.AddWithValue("", sGruppenName);
                    odbcCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ccmError = new L1CManageError(string.Format("Der Benutzer '{0}' konnte zur Gruppe '{1}' "
                    + "nicht hizugefügt werden. {2}{3}", sBenKuerzel, sGruppenName, Environment.NewLine, ex.Message)); 
                return ccmError;
            }
            return ccmError;
        }
        #endregion


        #region Methoden Auslagerungen

        #region IsValidName
        /// <summary>
        /// GetByName and AddUser use this as their name check; Create runs its own emptiness and
        /// length checks and does not reject apostrophes.
        /// </summary>
        public static bool IsValidName(string sName)
        {
            if (string.IsNullOrEmpty(sName))
            {
                return false;
            }

            if (sName.Contains("'"))
            {
                return false;
            }

            if (sName.Length > L1CDefines.GRP_NAME_DB_MAX_LEN)
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Replaces each apostrophe in the user name with a backtick and keeps at most the first 10
        /// characters. Example: "Ab'cdefghijkl" with Kuerzel "XY" becomes "Ab`cdefghi", giving
        /// "Auto_Ab`cdefghi_XY", which is 18 characters and within GRP_NAME_DB_MAX_LEN (20). A null
        /// user name throws NullReferenceException.
        /// </summary>
        public static string GetAutoGroupName(string strUserKuerzel, string strUserName)
        {
            string sUserName = strUserName.Replace("'", "`");
            if (sUserName.Length > 10)
            {
                sUserName = sUserName.Substring(0, 10);
            }

            return string.Format("Auto_{0}_{1}", sUserName, strUserKuerzel);
        }
        #endregion
    } 
    #endregion //end of L1Gruppe




    #region L1GruppenInfo
    /// <summary>
    /// Carries one group row; Error is set instead of throwing when creating or loading fails.
    /// </summary>
    public class L1GruppenInfo : L1IManageInfo
    {
        public string NAME { get; set; }
        public string BESCHR { get; set; }
        public GlobaleRechteInfo RECHTE { get; set; }
        public L1CManageError Error { get; set; }
        public int INAKTIV { get; set; }
    }
    #endregion
}
