// Missing own class: Dralalio.UACommon.CVorgang, the task entries ("Vorgänge") of the document
// management in table SYS_DMS_INFO2, as the resubmission (CWiedervorlage: a due resubmission becomes a
// task) and the deletion of a client (Mandant.Delete) use it. Rows are written through
// UAManagement.Vorgang.SysDmsInfo2, with the same defaults as the web service's task creation
// (ART 0, VERSION 0, ANSICHT "0", NEU 0, empty VERLAUF, FIX "1" for a fixed task).
using System;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement;
using UAManagement.Vorgang;

namespace Dralalio.UACommon
{
    public static class CVorgang
    {
        /// <summary>Longest INFO text of a task entry; longer texts are cut by the callers.</summary>
        public const int SYS_DMS_INFO2_LEN = 1023;

        /// <summary>
        /// Writes a new task entry for the folder sFolderId. Returns null on success, else the error
        /// (its message also in errmsg).
        /// </summary>
        public static CManageError WriteDMSEntry(out string errmsg, string sBetreff, string sErsteller, string sAn, string sFolderId,
            DateTime dtErstellt, int nWichtigkeit, bool bFix, int nEmpfaengerArt, int nModul, int nMandNr, int nKanzlei, int nBetriebNr,
            string sMandantName, string sAro, string sInfo, DateTime dtFaellig, OdbcConnection con)
        {
            errmsg = string.Empty;
            SysDmsInfo2Info info = new SysDmsInfo2Info
            {
                U_ID = Guid.NewGuid().ToString("N"),
                MANDANTENNR = nMandNr,
                MANDANTNAME = sMandantName,
                KANZLEI = nKanzlei,
                BETRIEBNR = nBetriebNr,
                BETREFF = sBetreff,
                ERSTELLER = sErsteller,
                AN = sAn,
                EMPFAENGER_ART = nEmpfaengerArt,
                ERSTELLT = dtErstellt,
                FAELLIG = dtFaellig,
                LETZTE_AENDERUNG = dtErstellt,
                FOLDER_ID = sFolderId,
                INFO = sInfo,
                WICHTIGKEIT = nWichtigkeit,
                ARO = sAro,
                FIX = bFix ? "1" : "0",
                VERLAUF = string.Empty,
                ART = 0,
                MODUL = nModul,
                NEU = 0,
                VERSION = 0,
                ANSICHT = "0"
            };

            BoolResult res = SysDmsInfo2.WriteEntry(info, con);
            if (res.Result)
                return null;

            CManageError error = res.Error ?? new CManageError("Der Vorgang konnte nicht geschrieben werden.");
            errmsg = error.ErrorMsg;
            return error;
        }

        /// <summary>Deletes the task entries of a client.</summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, CSystemContext sysContext, OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                using (OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_DMS_INFO2 WHERE MANDANTENNR = ? AND KANZLEI = ?", con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.ExecuteNonQuery();
                }
                return new BoolResult(true);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der Vorgänge: " + ex.Message);
            }
        }
    }
}
