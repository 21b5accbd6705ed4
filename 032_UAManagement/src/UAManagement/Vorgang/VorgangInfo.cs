/*
 * Extends VorgangInfoBase with two request flags, FetchBackAnfrage and IsAnfrage, which only this
 * constructor sets.
 */
using System;

namespace UAManagement.Vorgang
{
    public class VorgangInfo : VorgangInfoBase
    {
        public bool FetchBackAnfrage { get; set; }
        public bool IsAnfrage { get; set; }
        public VorgangInfo(int nMandNr, string sMandantname, int nKanzlei, int nBetriebNr, string sBetreff, string sBearbeiter, DateTime dtErstellt, DateTime? dtFaellig, string sVorgangsId, string sAbsender, string sEmpfaenger, int nEmpfaengerArt, bool bFetchBackAnfrage, bool bIsAnfrage, string sFolderId, string sFIX, string sVERLAUF) : base(nMandNr, sMandantname, nKanzlei, nBetriebNr, sBetreff, sBearbeiter, dtErstellt, dtFaellig, sVorgangsId, sAbsender, sEmpfaenger, nEmpfaengerArt, sFolderId, sFIX, sVERLAUF)
        {
            // The base constructor has already assigned these four properties from the same
            // arguments, so assigning them again here leaves the same values.
            VorgangsID = sVorgangsId;
            Absender = sAbsender;
            Empfaenger = sEmpfaenger;
            FetchBackAnfrage = bFetchBackAnfrage;
            IsAnfrage = bIsAnfrage;
            FolderID = sFolderId;
        }
    }
}
