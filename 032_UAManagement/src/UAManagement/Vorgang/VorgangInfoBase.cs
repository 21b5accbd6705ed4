/*
 * Holds one task record as it is read from SYS_DMS_INFO2: the mandant, the office (Kanzlei) and
 * the business number (BetriebNr) it belongs to, subject, editor, creation and due dates, sender,
 * recipient, folder and the FIX and VERLAUF text columns. The constructor copies each argument
 * into the matching property, except for EmpfaengerFullname, which it leaves null.
 */
using System;

namespace UAManagement.Vorgang
{
    public class VorgangInfoBase
    {
        public string VorgangsID { get; set; }
        public string Absender { get; set; }
        /// <summary>
        /// When VorgangStatistics fills this record, Empfaenger holds a display form: the user's
        /// name followed by the code in brackets, or the bare code when no name was found.
        /// </summary>
        public string Empfaenger { get; set; }
        public string EmpfaengerFullname { get; set; }
        public string FolderID { get; set; }
        public int EmpfaengerArt { get; set; }

        public int MandNr { get; set; }
        public int Kanzlei { get; set; }
        public int BetriebNr { get; set; }
        public DateTime Erstellt { get; set; }
        /// <summary>
        /// Nullable because a stored due date can be NULL; VorgangStatistics maps a database NULL
        /// to null here.
        /// </summary>
        public DateTime? Faellig { get; set; }
        public string Mandantname { get; set; }
        public string Betreff { get; set; }
        public string Bearbeiter { get; set; }

        public string FIX { get; set; }
        public string VERLAUF { get; set; }

        public VorgangInfoBase(int nMandNr, string sMandantname, int nKanzlei, int nBetriebNr, string sBetreff, string sBearbeiter, DateTime dtErstellt, DateTime? dtFaellig, string sVorgangsId, string sAbsender, string sEmpfaenger, int nEmpfaengerArt, string sFolderId, string sFIX, string sVERLAUF)
        {
            MandNr = nMandNr;
            Mandantname = sMandantname;
            Kanzlei = nKanzlei;
            BetriebNr = nBetriebNr;
            Betreff = sBetreff;
            Bearbeiter = sBearbeiter;
            Erstellt = dtErstellt;
            Faellig = dtFaellig;
            VorgangsID = sVorgangsId;
            Absender = sAbsender;
            Empfaenger = sEmpfaenger;
            EmpfaengerArt = nEmpfaengerArt;
            FolderID = sFolderId;
            FIX = sFIX;
            VERLAUF = sVERLAUF;
        }
    }
}
