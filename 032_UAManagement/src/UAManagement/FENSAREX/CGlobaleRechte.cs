/*
 * Stores global rights as strings of '0' and '1' characters, one character per RechtePosition
 * index, in the RECHTE columns of the GRUPPE and BENUTZER tables through ODBC. A user's string is
 * derived, not edited directly: CalcAndSafeGlobaleBenRechte ORs together the strings of the active
 * groups the active user belongs to (MakeSumGlobRechte) and writes the result to BENUTZER.
 * UpdateGlobaleRechte writes a group's string and then recalculates every member, so group changes
 * must go through it to keep user strings consistent. GetObjectFromString and GetStringFromObject
 * convert between the string and GlobaleRechteInfo, while UpdateDefautGlobRechteAtPosition sets
 * chosen positions directly in every stored user and group string. Most database methods report
 * failures as a returned CManageError instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Odbc;
using System.Data;
using UAManagement.Helpers;

namespace UAManagement.FENSAREX
{
    /// <summary>
    /// Property bag for one rights entry: an Id, an ARO value, three boolean flags and an Error;
    /// setters store the value as given, with no validation.
    /// </summary>
    public class RechteInfo : IManageInfo
    {
        string _Id;
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }
        string _ARO;
        public string ARO
        {
            get
            {
                return _ARO;
            }
            set
            {
                _ARO = value;
            }
        }

        bool _SCHREIBEN;
        public bool SCHREIBEN
        {
            get
            {
                return _SCHREIBEN;
            }
            set
            {
                _SCHREIBEN = value;
            }
        }

        bool _LESEN;
        public bool LESEN
        {
            get
            {
                return _LESEN;
            }
            set
            {
                _LESEN = value;
            }

        }

        bool _LOESCHEN;
        public bool LOESCHEN
        {
            get
            {
                return _LOESCHEN;
            }
            set
            {
                _LOESCHEN = value;
            }
        }

        /// <summary>
        /// Set when building the entry failed; null otherwise.
        /// </summary>
        CManageError _Error;

        public CManageError Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }
        }
    }

    /// <summary>
    /// Holds a list of RechteInfo entries as an array, plus an Error that is set when building the
    /// list failed.
    /// </summary>
    public class RechteInfos : IManageInfo
    {
        RechteInfo[] _Result;

        public RechteInfo[] Result
        {
            get
            {
                return _Result;
            }
            set
            {
                _Result = value;
            }
        }

        CManageError _Error;

        public CManageError Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }

        }
    }




    public class CGlobaleRechte
    {

        /// <summary>
        /// Each value is a zero-based character index into the rights string, 0 to 20. A new
        /// position needs changes in several places: the hard-coded bound 21 in MakeSumGlobRechte,
        /// the PadRight length in GetObjectFromString (taken from the last value) and both mapping
        /// methods.
        /// </summary>
        public enum RechtePosition
        {
            FlagPosStartUnides = 0,
            FlagPosStartUnicaptute = 1,
            FlagPosStartUniView = 2,
            FlagPosStartArchivManager = 3,
            FlagPosStartBenutzerManager = 4,
            FlagPosExport = 5,
            FlagPosPrint = 6,
            FlagPosEdit = 7,
            FlagPosImportDorrinex = 8,
            FlagPosDmsExport = 9,
            FlagPosSendAsEMail = 10,
            FlagPosStartWebUnides = 11,
            FlagPosStartWebUnicature = 12,
            FlagPosStartWebUniView = 13,
            FlagPosStartWebVerwaltung = 14,
            FlagPosStartWebWorkflow = 15,
            FlagPosWebRedirectWorkflow = 16,
            FlagPosStartJobManager = 17,
            FlagPosStartWorkflowManager = 18,
            FlagPosCanEditKontenKostenstellenWorkflow = 19,
            FlagPosCanChangeDmsSettings = 20
        }

        /// <summary>
        /// Length of every string built by GetDefaultGlobaleRechte, and so of all results of
        /// MakeSumGlobRechte and GetStringFromObject; positions 21 to 254 of those strings stay
        /// '0'. Also the upper bound of the position check in UpdateDefautGlobRechteAtPosition.
        /// </summary>
        public const int GLOBRECHTELEN = 255;


        /// <summary>
        /// Character-wise OR of the group strings. Example: "1010000000" and "0110000001" give
        /// "1110000001" followed by 245 '0's. Any character other than '1', such as '0' or a blank,
        /// leaves the position unchanged.
        /// </summary>
        internal static String MakeSumGlobRechte(List<string> strlRechte)
        {
            char[] ca = GetDefaultGlobaleRechte();

            foreach (string sRecht in strlRechte)
            {
                // Only the 21 positions defined in RechtePosition are read; positions a shorter
                // input string does not hold count as '0'.
                for (int i = 0; i < 21 && i < sRecht.Length; i++)
                {
                    if (sRecht[i] == '1')
                    {
                        ca[i] = '1';
                    }
                }
            }
            // The result is always GLOBRECHTELEN characters long, whatever the input lengths; an
            // empty list gives all '0's.
            return new string(ca);
        }

        /// <summary>
        /// Returns a new array on each call, so callers may change it in place.
        /// </summary>
        static char[] GetDefaultGlobaleRechte()
        {
            return Enumerable.Repeat('0', GLOBRECHTELEN).ToArray();
        }
        /// <summary>
        /// Accepts any string of at least 10 characters. MakeSumGlobRechte and
        /// GetObjectFromString read the missing positions as '0'.
        /// </summary>
        public static bool IsValidGlobaleRechte(string sGlobRechte)
        {
            return !string.IsNullOrEmpty(sGlobRechte) && sGlobRechte.Length >= 10;
        }

        /// <summary>
        /// Return GlobaleRechte with default values
        /// </summary>
        public static string GetDefaultGlobaleRechteStr()
        {
            return new string(GetDefaultGlobaleRechte());
        }
        /// <summary>
        /// Recomputes one user's rights from their groups and writes them to BENUTZER.RECHTE. With
        /// bMitParamPreufung false, the connection, the Kürzel and the user's existence are not
        /// checked. On success the method returns null; otherwise it returns the error.
        /// </summary>
        public static CManageError CalcAndSafeGlobaleBenRechte(string sBenKuerzel, OdbcConnection con, bool bMitParamPreufung)
        {
            CManageError mErr = null;

            if (bMitParamPreufung)
            {
                if (con == null)
                {
                    mErr = new CManageError(string.Format("Der Parameter con ist null."));
                    return mErr;
                }
                if (!User.KurzelIsValid(sBenKuerzel))
                {
                    mErr = new CManageError(string.Format("Der Parameter sBenKuerzel ist ungültig."));
                    return mErr;
                }

            }

            OdbcCommand olcmd = new OdbcCommand();
            olcmd.Connection = con;
            OdbcDataReader olRdr = null;

            try
            {
                // The connection is opened here if needed and is not closed again, so it stays
                // open for the caller.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                // Only a converted value of 1 marks a service user. This query runs before the
                // existence check below.
                olcmd = new OdbcCommand("select SERVICE_USER from BENUTZER where KUERZEL=?", con);
                olcmd.Parameters.AddWithValue("", sBenKuerzel);
                Boolean isServiceUser = CDbFunctions.ConvertDBValueSafe<int>(olcmd.ExecuteScalar(), 0, true) == 1;


                int nResult = -1;
                object oResult = null;
                // mErr is still null here, because every earlier error returned at once, so this
                // block runs exactly when parameter checking is on.
                if (bMitParamPreufung && mErr == null)
                {
                    //KUERZEL überprüfen
                    olcmd.Parameters.Clear();
                    olcmd.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    olcmd.Parameters.AddWithValue("", sBenKuerzel);
                    nResult = -1;
                    oResult = olcmd.ExecuteScalar();
                    // Only a count that parses to 0 counts as a missing user; a null or
                    // non-numeric result lets the calculation go on.
                    if (
                       (oResult != null &&
                       Int32.TryParse(oResult.ToString(), out nResult) &&
                       nResult == 0)
                       )
                    {
                        mErr = new CManageError(string.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.", sBenKuerzel));
                    }


                }

                List<String> list = new List<String>();

                if (mErr == null)
                {
                    //Gruppenrechte des Benutzers ermitteln
                    olcmd.Parameters.Clear();
                    // The joins keep only rows where both the group and the user are active. An
                    // inactive user, or one with no active groups, gets an empty list and so a
                    // string of all '0's.
                    olcmd.CommandText =
                    "select GRUPPE.RECHTE from GRUPPE \r\n" +
                    "inner join GRPBEN on(GRPBEN.GRPNAME = GRUPPE.NAME) \r\n" +
                    "inner join BENUTZER on (BENUTZER.KUERZEL =GRPBEN.BENKUERZEL and BENUTZER.INAKTIV = 0 )\r\n" +
                    "where  GRUPPE.INAKTIV = 0 and BENKUERZEL = ?";
                    olcmd.Parameters.AddWithValue("", sBenKuerzel);

                    olRdr = olcmd.ExecuteReader();
                    while (olRdr.Read())
                    {

                        // Groups with a NULL RECHTE column add nothing to the sum.
                        if (!olRdr.IsDBNull(olRdr.GetOrdinal("RECHTE")))
                        {
                            list.Add(olRdr["RECHTE"].ToString());
                        }
                    }
                    // The reader is closed before the next command runs on the same connection.
                    olRdr.Close();
                    olRdr = null;

                    String sGlobRechteSumme = MakeSumGlobRechte(list);

                    // A service user keeps every flag except the twelve start rights. Example: a
                    // sum with positions 0 to 6 set keeps only Export (5) and Print (6), giving
                    // "0000011" followed by '0's. Because the string is passed through
                    // GlobaleRechteInfo, position 8 and positions beyond 20 come back as '0'.
                    if (isServiceUser)
                    {
                        GlobaleRechteInfo tmpGlobaleRechteInfo = GetObjectFromString(sGlobRechteSumme);
                        tmpGlobaleRechteInfo.CanStartUniView = false;
                        tmpGlobaleRechteInfo.CanStartUnides = false;
                        tmpGlobaleRechteInfo.CanStartUnicapture = false;
                        tmpGlobaleRechteInfo.CanStartWebUnicapture = false;
                        tmpGlobaleRechteInfo.CanStartWebUnides = false;
                        tmpGlobaleRechteInfo.CanStartWebUniView = false;
                        tmpGlobaleRechteInfo.CanStartArchivManager = false;
                        tmpGlobaleRechteInfo.CanStartBenutzerManager = false;
                        tmpGlobaleRechteInfo.CanStartJobManager = false;
                        tmpGlobaleRechteInfo.CanStartWorkflowManager = false;
                        tmpGlobaleRechteInfo.CanStartWebVerwaltung = false;
                        tmpGlobaleRechteInfo.CanStartWebWorkflow = false;

                        sGlobRechteSumme = GetStringFromObject(tmpGlobaleRechteInfo);
                    }

                    //Rechte speichern
                    olcmd.Parameters.Clear();
                    // Overwrites the stored user string with the recomputed one; no UPDATE is
                    // issued when the existence check failed.
                    olcmd.CommandText = "update BENUTZER SET RECHTE = ? where KUERZEL = ?";
                    olcmd.Parameters.AddWithValue("", sGlobRechteSumme);
                    olcmd.Parameters.AddWithValue("", sBenKuerzel);
                    olcmd.ExecuteNonQuery();
                }
            }
            catch (Exception excp)
            {
                mErr = new CManageError(string.Format("Die Rechte für Benutzer '{0}' konnten nicht gesetzt werden. {1}{2}", sBenKuerzel, Environment.NewLine, excp.Message));
                return mErr;
            }

            finally
            {
                if (olRdr != null)
                {
                    if (!olRdr.IsClosed)
                    {
                        olRdr.Close();
                    }
                    olRdr = null;
                }
            }

            return mErr;
        }

        /// <summary>
        /// Reads one group's rights as an object. The method returns null when no group with that
        /// name exists, and an object with Error set when a parameter check or the database access
        /// fails.
        /// </summary>
        public static GlobaleRechteInfo GetByGroup(string sGruppenName, OdbcConnection con, bool bMitParamPreufung)
        {
            GlobaleRechteInfo glbRI = null;

            if (bMitParamPreufung)
            {
                if (con == null)
                {
                    glbRI = new GlobaleRechteInfo();
                    glbRI.Error = new CManageError(string.Format("Der Parameter con ist null."));
                    return glbRI;
                }

                if (!Gruppe.IsValidName(sGruppenName))
                {
                    glbRI = new GlobaleRechteInfo();
                    glbRI.Error = new CManageError(string.Format("Der Parameter sGruppenName ist ungültig."));
                    return glbRI;
                }
            }

            // The connection is not opened here; ExecuteReader needs it open, otherwise the
            // exception is caught below and returned as Error.
            string strSql = "select RECHTE from GRUPPE where NAME =?";
            OdbcDataReader olRdr = null;
            try
            {
                OdbcCommand olcmd = new OdbcCommand(strSql, con);
                olcmd.Parameters.AddWithValue("", sGruppenName);
                olRdr = olcmd.ExecuteReader();
                // Only the first matching row is used.
                if (olRdr.Read())
                {
                    // A NULL RECHTE column turns into an empty string, so the result is an object
                    // with Error set and all flags false.
                    glbRI = GetObjectFromString(olRdr["RECHTE"].ToString());
                    // Unless the system parameter equals 1, the redirect right is granted to every
                    // group, whatever the stored flag says; this also happens to an object that
                    // carries an Error.
                    if (!IsEditingWorkflowRedirectRightsEnabled(con))
                        glbRI.CanRedirectWebWorkflow = true;
                }
                else
                {
                    // The reader is still closed by the finally block before this null is
                    // returned.
                    return null;
                }
            }
            catch (Exception excp)
            {
                // glbRI may already hold parsed flags if the failure came from reading the system
                // parameter; the Error is then added to that object.
                if (glbRI == null)
                {
                    glbRI = new GlobaleRechteInfo();
                }
                glbRI.Error = new CManageError(string.Format("Das GlobaleRechteInfo-Object konnte nicht erstellt werden." +
                    "{0}{1}", Environment.NewLine, excp.Message));
            }
            finally
            {
                if (olRdr != null && !olRdr.IsClosed)
                {
                    olRdr.Close();
                }
            }

            return glbRI;
        }

        /// <summary>
        /// Reads the WORKFLOW_EDITING_REDIRECT_RIGHTS system parameter; the result is true only
        /// when its INT_WERT is 1. Exceptions are not caught here and reach the caller.
        /// </summary>
        public static bool IsEditingWorkflowRedirectRightsEnabled(OdbcConnection con)
        {
            // Only a Closed state triggers Open; other states are passed on to ExecuteReader as
            // they are.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            OdbcCommand olcmd = new OdbcCommand("", con);
            olcmd.CommandText = "select INT_WERT from SYSPARA_ where NAME=?";
            olcmd.Parameters.AddWithValue("", "WORKFLOW_EDITING_REDIRECT_RIGHTS");

            using (OdbcDataReader olRdr = olcmd.ExecuteReader())
            {
                if (olRdr.Read())
                {
                    // This is an unboxing cast, so the driver must return INT_WERT as Int32; a
                    // NULL or another numeric type throws InvalidCastException.
                    return (Int32)olRdr["INT_WERT"] == 1;
                }
                else
                {
                    // A missing parameter row counts as disabled.
                    return false;
                }
            }
        }
        /// <summary>
        /// Maps the flag string to an object, one character per RechtePosition. An invalid string
        /// returns an object with only Error set and all flags false. FlagPosImportDorrinex (8) is
        /// not mapped, so it is always read as false.
        /// </summary>
        public static GlobaleRechteInfo GetObjectFromString(string sGlobRechte)
        {
            GlobaleRechteInfo glbRI = new GlobaleRechteInfo();
            if (!IsValidGlobaleRechte(sGlobRechte))
            {
                glbRI.Error = new CManageError(string.Format("Das GlobaleRechteInfo-Object konnte nicht erstellt werden. " +
                        "Rechtezechenkette ist ungültig."));
                return glbRI;
            }
            // Pads strings of 10 to 20 characters to 21 so that every index below is in range.
            // Example: "1100000000" becomes "1100000000" plus eleven '0's, giving only
            // CanStartUnides and CanStartUnicapture true.
            sGlobRechte = sGlobRechte.PadRight((int)RechtePosition.FlagPosCanChangeDmsSettings + 1, '0');

            glbRI.CanStartUnides = sGlobRechte[((int)RechtePosition.FlagPosStartUnides)] == '1';
            glbRI.CanStartUnicapture = sGlobRechte[((int)RechtePosition.FlagPosStartUnicaptute)] == '1';
            glbRI.CanStartUniView = sGlobRechte[((int)RechtePosition.FlagPosStartUniView)] == '1';
            glbRI.CanStartArchivManager = sGlobRechte[((int)RechtePosition.FlagPosStartArchivManager)] == '1';
            glbRI.CanStartBenutzerManager = sGlobRechte[((int)RechtePosition.FlagPosStartBenutzerManager)] == '1';
            glbRI.CanExport = sGlobRechte[((int)RechtePosition.FlagPosExport)] == '1';
            glbRI.CanPrint = sGlobRechte[((int)RechtePosition.FlagPosPrint)] == '1';
            glbRI.CanEdit = sGlobRechte[((int)RechtePosition.FlagPosEdit)] == '1';
            glbRI.CanDmsExport = sGlobRechte[((int)RechtePosition.FlagPosDmsExport)] == '1';
            glbRI.CanSendAsEMail = sGlobRechte[((int)RechtePosition.FlagPosSendAsEMail)] == '1';
            glbRI.CanStartWebUnides = sGlobRechte[((int)RechtePosition.FlagPosStartWebUnides)] == '1';
            glbRI.CanStartWebUnicapture = sGlobRechte[((int)RechtePosition.FlagPosStartWebUnicature)] == '1';
            glbRI.CanStartWebUniView = sGlobRechte[((int)RechtePosition.FlagPosStartWebUniView)] == '1';
            glbRI.CanStartWebVerwaltung = sGlobRechte[((int)RechtePosition.FlagPosStartWebVerwaltung)] == '1';
            glbRI.CanStartWebWorkflow = sGlobRechte[((int)RechtePosition.FlagPosStartWebWorkflow)] == '1';
            glbRI.CanRedirectWebWorkflow = sGlobRechte[((int)RechtePosition.FlagPosWebRedirectWorkflow)] == '1';
            glbRI.CanStartJobManager = sGlobRechte[((int)RechtePosition.FlagPosStartJobManager)] == '1';
            glbRI.CanStartWorkflowManager = sGlobRechte[((int)RechtePosition.FlagPosStartWorkflowManager)] == '1';
            glbRI.CanEditKontenKostenstellenWorkflow = sGlobRechte[((int)RechtePosition.FlagPosCanEditKontenKostenstellenWorkflow)] == '1';
            glbRI.CanChangeDmsSettings = sGlobRechte[((int)RechtePosition.FlagPosCanChangeDmsSettings)] == '1';
            return glbRI;
        }

        /// <summary>
        /// Es wird der String-Repräsentant des GlobaleRechteInfo Objects zurückgegeben
        /// </summary>
        public static string GetStringFromObject(GlobaleRechteInfo glbRI)
        {

            // A null object gives null rather than the default string.
            if (glbRI == null)
            {
                return null;
            }

            // Starts from GLOBRECHTELEN '0's, so each flag that is false, position 8, and every
            // position beyond 20 end up as '0'. Converting a string to an object and back
            // therefore clears those extra positions.
            StringBuilder sBuilder = new StringBuilder(GetDefaultGlobaleRechteStr());
            if (glbRI.CanStartUnides)
            {
                sBuilder[((int)RechtePosition.FlagPosStartUnides)] = '1';
            }
            if (glbRI.CanStartUnicapture)
            {
                sBuilder[((int)RechtePosition.FlagPosStartUnicaptute)] = '1';
            }
            if (glbRI.CanStartUniView)
            {
                sBuilder[((int)RechtePosition.FlagPosStartUniView)] = '1';
            }
            if (glbRI.CanStartArchivManager)
            {
                sBuilder[((int)RechtePosition.FlagPosStartArchivManager)] = '1';
            }
            if (glbRI.CanStartBenutzerManager)
            {
                sBuilder[((int)RechtePosition.FlagPosStartBenutzerManager)] = '1';
            }
            if (glbRI.CanExport)
            {
                sBuilder[((int)RechtePosition.FlagPosExport)] = '1';
            }
            if (glbRI.CanPrint)
            {
                sBuilder[((int)RechtePosition.FlagPosPrint)] = '1';
            }
            if (glbRI.CanEdit)
            {
                sBuilder[((int)RechtePosition.FlagPosEdit)] = '1';
            }
            if (glbRI.CanDmsExport)
            {
                sBuilder[((int)RechtePosition.FlagPosDmsExport)] = '1';
            }
            if (glbRI.CanSendAsEMail)
            {
                sBuilder[((int)RechtePosition.FlagPosSendAsEMail)] = '1';
            }
            if (glbRI.CanStartWebUnides)
            {
                sBuilder[((int)RechtePosition.FlagPosStartWebUnides)] = '1';
            }

            if (glbRI.CanStartWebUnicapture)
            {
                sBuilder[((int)RechtePosition.FlagPosStartWebUnicature)] = '1';
            }
            if (glbRI.CanStartWebUniView)
            {
                sBuilder[((int)RechtePosition.FlagPosStartWebUniView)] = '1';
            }
            if (glbRI.CanStartWebVerwaltung)
            {
                sBuilder[((int)RechtePosition.FlagPosStartWebVerwaltung)] = '1';
            }
            if (glbRI.CanStartWebWorkflow)
            {
                sBuilder[((int)RechtePosition.FlagPosStartWebWorkflow)] = '1';
            }
            if (glbRI.CanRedirectWebWorkflow)
            {
                sBuilder[((int)RechtePosition.FlagPosWebRedirectWorkflow)] = '1';
            }

            if (glbRI.CanStartJobManager)
            {
                sBuilder[((int)RechtePosition.FlagPosStartJobManager)] = '1';
            }
            if (glbRI.CanStartWorkflowManager)
            {
                sBuilder[((int)RechtePosition.FlagPosStartWorkflowManager)] = '1';
            }
            if (glbRI.CanEditKontenKostenstellenWorkflow)
            {
                sBuilder[((int)RechtePosition.FlagPosCanEditKontenKostenstellenWorkflow)] = '1';
            }

            if (glbRI.CanChangeDmsSettings)
            {
                sBuilder[((int)RechtePosition.FlagPosCanChangeDmsSettings)] = '1';
            }
             
            // Always GLOBRECHTELEN characters long when glbRI is not null.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Converts the object with GetStringFromObject and passes the result on to the string
        /// overload, which does the validation and the writing.
        /// </summary>
        public static CManageError UpdateGlobaleRechte(string sGruppenName,
            GlobaleRechteInfo glbRI, OdbcConnection con)
        {


            string sGlobRechte = GetStringFromObject(glbRI);



            return UpdateGlobaleRechte(sGruppenName, sGlobRechte.ToString(), con);
        }

        /// <summary>
        /// Writes a group's rights string and then recomputes the stored rights of each member
        /// listed in GRPBEN. Unlike the other methods here, it always checks its parameters. On
        /// success it returns null.
        /// </summary>
        public static CManageError UpdateGlobaleRechte(string sGruppenName, string sGlobRechte, OdbcConnection con)
        {
            CManageError mErr = null;

            if (con == null)
            {
                mErr = new CManageError(string.Format("Der Parameter con ist null."));
                return mErr;
            }
            if (!Gruppe.IsValidName(sGruppenName))
            {
                mErr = new CManageError(string.Format("Der Parameter sGruppenName ist ungültig."));
                return mErr;
            }
            if (!IsValidGlobaleRechte(sGlobRechte))
            {
                mErr = new CManageError(string.Format("Der Parameter sGlobRechte ist ungültig."));
                return mErr;
            }
            // The connection is not opened here; the caller must pass an open one, while the
            // member recalculation opens it if needed.
            string strSql = "update GRUPPE set RECHTE = ? where NAME =?";
            OdbcCommand olcmd = new OdbcCommand(strSql, con);
            olcmd.Parameters.AddWithValue("", sGlobRechte);
            olcmd.Parameters.AddWithValue("", sGruppenName);
            OdbcDataReader olRdr = null;

            try
            {
                // The group row is updated first, because each member's recalculation reads
                // GRUPPE.RECHTE again.
                olcmd.ExecuteNonQuery();
                olcmd.Parameters.Clear();
                olcmd.CommandText = "select BENKUERZEL FROM GRPBEN where GRPNAME =?";
                olcmd.Parameters.AddWithValue("", sGruppenName);
                olRdr = olcmd.ExecuteReader();
                List<string> listBenKuerzel = new List<string>();

                while (olRdr.Read())
                {
                    listBenKuerzel.Add(olRdr["BENKUERZEL"].ToString());
                }

                // Names are buffered and the reader closed before the loop, so no reader stays
                // open on the connection while the recalculation runs other commands on it.
                olRdr.Close();


                // Members are processed in reader order, and the first failure stops the loop. The
                // group update and the members already done stay written, since no transaction is
                // used.
                foreach (string sBenKuerzel in listBenKuerzel)
                {
                    CManageError mErrTemp = CalcAndSafeGlobaleBenRechte(sBenKuerzel, con, false);
                    if (mErrTemp != null)
                    {
                        // The member's own error text goes only into the inner exception; the
                        // catch below uses the outer message only.
                        throw new Exception(string.Format("Die Methode CalcAndSafeGlobaleBenRechte schlug beim Benutzer '{0}' fehl."
                            , sBenKuerzel), new Exception(mErrTemp.ErrorMsg));
                    }
                }

            }
            catch (Exception excp)
            {
                // The returned error carries the outer exception's message after a line break.
                mErr = new CManageError(string.Format("Die Methode UpdateGlobaleRechte schlug fehl. {0}{1}"
                    , Environment.NewLine, excp.Message));
            }
            finally
            {
                if (olRdr != null)
                {
                    if (!olRdr.IsClosed)
                    {
                        olRdr.Close();
                    }
                    olRdr = null;
                }
            }

            return mErr;
        }

        /// <summary>
        /// Sets each given position to '1' (bWert true) or '0' in every non-NULL stored user
        /// string, then in every group string except AUTO_ANLAGE. User strings are changed
        /// directly, not recomputed from their groups. On success the method returns null.
        /// </summary>
        public static CManageError UpdateDefautGlobRechteAtPosition(int[] nArrPositions, bool bWert, OdbcConnection con)
        {
            CManageError mErr = null;

            if (con == null)
            {
                mErr = new CManageError(string.Format("Der Parameter con ist null."));
                return mErr;
            }

            // An empty array is rejected as well, so at least one position is always changed.
            if (nArrPositions == null || nArrPositions.Length == 0)
            {
                mErr = new CManageError(string.Format("Der Parameter nPositions ist null oder leer."));
                return mErr;
            }
            // Positions from 0 to GLOBRECHTELEN inclusive pass. A position must also be below the
            // length of each stored string, otherwise GetDestinationRechte throws and the error is
            // returned.
            foreach (int iPos in nArrPositions)
            {
                if (iPos < 0 || iPos > GLOBRECHTELEN || iPos > GLOBRECHTELEN)
                {
                    int nMax = Math.Min(GLOBRECHTELEN, GLOBRECHTELEN);
                    mErr = new CManageError(string.Format("Der Parameter nPositions ist ungültig. " +
                        "Erlaubte Werte sind zwischen 0 und {0} ", nMax));

                    return mErr;
                }

            }

            string sSql = "select KUERZEL, RECHTE from BENUTZER";
            OdbcCommand olCmd = null;

            try
            {
                // Unlike UpdateGlobaleRechte and GetByGroup, this method opens the connection
                // itself when needed.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                //1.) Update Benutzerrechte
                olCmd = new OdbcCommand(sSql, con);
                Dictionary<string, string> dicSourceRechte = new Dictionary<string, string>();
                // The reader is disposed before the UPDATE commands reuse olCmd on the same
                // connection.
                using (OdbcDataReader olRdr = olCmd.ExecuteReader())
                {
                    while (olRdr.Read())
                    {
                        // Add throws on a duplicate KUERZEL. A user without rights (NULL) is skipped.
                        if (olRdr.IsDBNull(olRdr.GetOrdinal("RECHTE")))
                        {
                            continue;
                        }
                        dicSourceRechte.Add(olRdr["KUERZEL"].ToString(), olRdr["RECHTE"].ToString());
                    }
                }

                // All new user strings are built before any is written, so a string that is too
                // short for a position stops the method before any user row changes.
                Dictionary<string, string> dicDestRechte = GetDestinationRechte(nArrPositions, bWert, dicSourceRechte);

                // One UPDATE per user; the same command object is reused, so its parameters are
                // cleared each time.
                foreach (KeyValuePair<string, string> kvp in dicDestRechte)
                {
                    olCmd.Parameters.Clear();
                    olCmd.CommandText = "update BENUTZER set RECHTE = ? where KUERZEL = ?";
                    olCmd.Parameters.AddWithValue("", kvp.Value);
                    olCmd.Parameters.AddWithValue("", kvp.Key);
                    olCmd.ExecuteNonQuery();
                }




                //2.) Update Gruppenrechte
                olCmd.Parameters.Clear();
                // Group strings are handled only after all user updates. A failure from here on
                // leaves the user changes written.
                olCmd.CommandText = "select NAME, RECHTE from GRUPPE";
                dicSourceRechte = new Dictionary<string, string>();
                using (OdbcDataReader olRdr = olCmd.ExecuteReader())
                {
                    while (olRdr.Read())
                    {
                        // The group name is compared case-insensitively, so any casing of
                        // AUTO_ANLAGE is skipped, as is a group without rights (NULL).
                        if (olRdr["NAME"].ToString().ToUpper() == "AUTO_ANLAGE" || olRdr.IsDBNull(olRdr.GetOrdinal("RECHTE")))
                        {
                            continue;
                        }
                        dicSourceRechte.Add(olRdr["NAME"].ToString(), olRdr["RECHTE"].ToString());
                    }
                }

                dicDestRechte = GetDestinationRechte(nArrPositions, bWert, dicSourceRechte);

                foreach (KeyValuePair<string, string> kvp in dicDestRechte)
                {
                    olCmd.Parameters.Clear();
                    olCmd.CommandText = "update GRUPPE set RECHTE = ? where NAME = ?";
                    olCmd.Parameters.AddWithValue("", kvp.Value);
                    olCmd.Parameters.AddWithValue("", kvp.Key);
                    olCmd.ExecuteNonQuery();
                }



            }
            catch (Exception excp)
            {
                // Only the exception message is returned, with no context added.
                mErr = new CManageError(excp.Message.ToString());
                return mErr;

            }
            return mErr;
        }

        /// <summary>
        /// Returns a copy of the source dictionary with the same keys, each value changed at every
        /// given position. Example: positions {5, 6}, bWert true and "0000000000" give
        /// "0000011000". The source dictionary is not changed, and a repeated position is simply
        /// set twice.
        /// </summary>
        static Dictionary<string, string> GetDestinationRechte(int[] nArrPositions, bool bWert, Dictionary<string, string> dicSourceRechte)
        {
            Dictionary<string, string> dicDestRechte = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> kvp in dicSourceRechte)
            {
                StringBuilder sBuilder = new StringBuilder(kvp.Value);

                for (int i = 0; i < nArrPositions.Length; i++)
                {
                    // The StringBuilder indexer throws ArgumentOutOfRangeException when a position
                    // is not below the string's length; this exception reaches the caller.
                    sBuilder[nArrPositions[i]] = bWert ? '1' : '0';
                }

                // Keys come from a dictionary, so they are unique here and Add cannot throw.
                dicDestRechte.Add(kvp.Key, sBuilder.ToString());
            }

            return dicDestRechte;
        }



    }
}
