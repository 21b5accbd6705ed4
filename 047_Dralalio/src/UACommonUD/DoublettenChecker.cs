using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;


namespace Dralalio.UACommonUD
{
    /// <summary>
    /// DoublettenChecker der die Datenbank nach Doubletten durchsucht
    /// </summary>
    public class DoublettenChecker
    {
        /// <summary>
        /// Result des DoublettenCheck
        /// </summary>
        public enum CheckDoubletteResult
        {
            NOTHING_FOUND,          //Es wurden keine Doubletten gefunden
            IGNORE_AND_CONTINUE,    //Doubletten wurden ignoriert
            MUST_EDIT,              //Doubletten gefunden, der Beleg muss bearbeitet werden
            NO_USER_CONTEXT         //Datenbankchecks wegen falschem Benutzer nicht möglich
        }



        /// <summary>
        /// Suche in der Datenbank doppelte Einträge
        /// </summary>
        /// <param name="BelegNr"></param>
        /// <param name="Datum"></param>
        /// <param name="Brutto"></param>
        /// <param name="uc">UserConext</param>
        /// <param name="ShowEditAndContinue"></param>
        /// <param name="enFibu">FibuKennung. Wichtig um zu wissen welches Belegefeld gecheckt werden soll.</param>
        /// <returns></returns>
        public static CheckDoubletteResult CheckDoublette(string BelegNr, DateTime Datum, double Brutto, CUserContext uc, bool ShowEditAndContinue = false, FIBU enFibu = FIBU.ARC)
        {
            CheckDoubletteResult retValue;

            // Any database failure inside the search yields an empty array, so this path then
            // reports NOTHING_FOUND and shows no dialog.
            DOUBLETTE[] Doubletten = SucheDoubletten(BelegNr, Datum, Brutto, uc, enFibu);

            if (Doubletten.Length > 0)
            {
                Common.Archive arc = new Common.Archive(uc);

                UACommonDlg.DlgShowFromArc dlg = new UACommonDlg.DlgShowFromArc(Doubletten.ToArray(), arc, !ShowEditAndContinue);

                // Only Cancel means the receipt must be edited; every other dialog result counts
                // as ignoring the duplicates and continuing.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    retValue = CheckDoubletteResult.MUST_EDIT;
                }
                else
                    retValue = CheckDoubletteResult.IGNORE_AND_CONTINUE;
            }
            else
                retValue = CheckDoubletteResult.NOTHING_FOUND;



            return retValue;
        }


        /// <summary>
        /// Sucht die Doubletten in der Datenbank
        /// </summary>
        /// <param name="BelegNr"></param>
        /// <param name="Datum"></param>
        /// <param name="Brutto"></param>
        /// <param name="uc"></param>
        /// <param name="enFibu">FibuKennung. Wichtig um zu wissen welches Belegefeld gecheckt werden soll.</param>
        /// <returns></returns>
        public static DOUBLETTE[] SucheDoubletten(string BelegNr, DateTime Datum, double Brutto, CUserContext uc, FIBU enFibu = FIBU.ARC)
        {
            try
            {
                // The using closes the connection that the called overload opens, so this overload
                // owns it. Errors from the connection string or from opening land in the catch
                // below.
                using (OdbcConnection odbcCon = new OdbcConnection(uc.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    return SucheDoubletten(BelegNr, Datum, Brutto, uc.Data.StrKuerzel, odbcCon, enFibu);
                }
            }
            catch (System.Exception)
            {
                return new DOUBLETTE[0];
            }
        }
      

        /// <summary>
        /// Suche Doubletten
        /// </summary>
        /// <param name="BelegNr"></param>
        /// <param name="Datum"></param>
        /// <param name="Brutto"></param>
        /// <param name="sUserKuerzel"></param>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static DOUBLETTE[] SucheDoubletten(string BelegNr, DateTime Datum, double Brutto, string sUserKuerzel, OdbcConnection odbcCon)
        {
            return SucheDoubletten(BelegNr, Datum, Brutto, sUserKuerzel, odbcCon, FIBU.ARC);
        }


        /// <summary>
        /// Suche Doubletten
        /// </summary>
        /// <param name="BelegNr"></param>
        /// <param name="Datum"></param>
        /// <param name="Brutto"></param>
        /// <param name="sUserKuerzel"></param>
        /// <param name="odbcCon"></param>
        /// <param name="enFibu">FibuKennung. Wichtig um zu wissen welches Belegefeld gecheckt werden soll.</param>
        /// <returns></returns>
        public static DOUBLETTE[] SucheDoubletten(string BelegNr, DateTime Datum, double Brutto, string sUserKuerzel, OdbcConnection odbcCon, FIBU enFibu)
        {
            List<DOUBLETTE> DoublList = new List<DOUBLETTE>();

            try
            {
                // A caller-supplied connection is opened only if needed and is never closed here,
                // so the caller keeps ownership of it.
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }


                using (OdbcCommand cmd = new OdbcCommand())
                {
                    cmd.Connection = odbcCon;

                    // Every FIBU value except ELO compares the receipt number with BELEGFELD1,
                    // while ELO compares it with BELEGFELD2. Both queries return only documents
                    // the user may write to (SCHREIBEN = 'J').
                    switch (enFibu)
                    {
                        default:
                            cmd.CommandText = "Select HEFT_ID, A_NAME from SYS_BU_MAIN_ARC join SYS_SUCHTAB ON SYS_SUCHTAB.UID_THIS = SYS_BU_MAIN_ARC.HEFT_ID  join V_BENUTZERRECHTE on V_BENUTZERRECHTE.ARO = SYS_SUCHTAB.ARO where " +
                                                                "SYS_BU_MAIN_ARC.BRUTTO = ? AND SYS_BU_MAIN_ARC.BELEGFELD1 = ? AND SYS_BU_MAIN_ARC.BELEGDATUM = ? AND V_BENUTZERRECHTE.KUERZEL = ?  " +
                                                                "AND V_BENUTZERRECHTE.SCHREIBEN = 'J'";
                            break;
                        case FIBU.ELO:
                            cmd.CommandText = "Select HEFT_ID, A_NAME from SYS_BU_MAIN_ARC join SYS_SUCHTAB ON SYS_SUCHTAB.UID_THIS = SYS_BU_MAIN_ARC.HEFT_ID  join V_BENUTZERRECHTE on V_BENUTZERRECHTE.ARO = SYS_SUCHTAB.ARO where " +
                                                                "SYS_BU_MAIN_ARC.BRUTTO = ? AND SYS_BU_MAIN_ARC.BELEGFELD2 = ? AND SYS_BU_MAIN_ARC.BELEGDATUM = ? AND V_BENUTZERRECHTE.KUERZEL = ?  " +
                                                                "AND V_BENUTZERRECHTE.SCHREIBEN = 'J'";
                            break;
                    }


                    // ODBC binds '?' placeholders by position, not by name. The order Brutto,
                    // BelegNr, Datum, Kuerzel must match the order of the placeholders in the SQL.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", Brutto);
                    cmd.Parameters.AddWithValue("", BelegNr);
                    cmd.Parameters.AddWithValue("", Datum);
                    cmd.Parameters.AddWithValue("", sUserKuerzel);

                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            DoublList.Add(new DOUBLETTE(reader["HEFT_ID"].ToString(), reader["A_NAME"].ToString()));
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                // Rows already read are dropped on failure, so a partial result is never returned
                // and a failure looks the same as no duplicates.
                DoublList.Clear();
            }

            return DoublList.ToArray();
        }

    }
}
