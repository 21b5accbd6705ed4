using System;

namespace Dralalio
{
    /// <summary>
    /// Enthält die Eventargumente für einen angefragten Mandantenwechsel.
    /// </summary>
    public class CMandantChangeRequiredEventArgs : EventArgs
    {
        /// <summary>
        /// Speichert die angefragte Mandantennummer
        /// </summary>
        private int _nMandNr = -1;
        /// <summary>
        /// Speichert die angefragte Kanzleinummer
        /// </summary>
        private int _nKanzlei = -1;
        /// <summary>
        /// Speichert die angefragte Betriebsnummer
        /// </summary>
        private int _nBetriebNr = -1;
        /// <summary>
        /// Speichert den Nutzungskontext des angefragten Mandanten als <see cref="VersandArt"/>. 
        /// </summary>
        private VersandArt _art = VersandArt.Job;
        /// <summary>
        /// Initialisiert eine neue instanz von <see cref="CMandantChangeRequiredEventArgs"/> und setzt die entsprechenden Properties
        /// </summary>
        /// <param name="nMandNr">angefragte Mandantennummer</param>
        /// <param name="nKanzlei">angefragte Kanzleinummer</param>
        /// <param name="nBetriebNr">angefragte Betriebsnummer</param>
        /// <param name="art">Nutzungskontext (Job/Vorgang) für den der Mandant genutzt werden soll</param>
        public CMandantChangeRequiredEventArgs(int nMandNr, int nKanzlei, int nBetriebNr, VersandArt art)
        {
            // The field defaults of -1 and Job are always overwritten here, so instances never
            // carry those initial values.
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _art = art;
        }
        /// <summary>
        /// Enthält mögliche Nutzungskontexte der Dralalio Mandanten
        /// </summary>
        public enum VersandArt
        {
            /// <summary>
            /// Vorgang is 0, so it is what default(VersandArt) yields, even though the field
            /// initializer uses Job.
            /// </summary>
            Vorgang = 0,
            /// <summary>
            /// Job is the usage context the field falls back to before the constructor assigns the
            /// passed value.
            /// </summary>
            Job = 1
        }
        /// <summary>
        /// gibt die angefragte Mandantennummer zurück
        /// </summary>
        public int MandNr { get { return _nMandNr; } }
        /// <summary>
        /// gibt die angefragte Kanzleinummer zurück
        /// </summary>
        public int Kanzlei { get { return _nKanzlei; } }
        /// <summary>
        /// gibt die angefragte Betriebsnummer zurück
        /// </summary>
        public int BetriebNr { get { return _nBetriebNr; } }
        /// <summary>
        /// gibt den Nutzungskontext des angefragten Mandanten als <see cref="VersandArt"/> zurück. 
        /// </summary>
        public VersandArt Art { get { return _art; } }
        /// <summary>
        /// setzt oder gibt zurück, ob der Mandantenwechsel gecancelt wurde
        /// </summary>
        public bool Cancel { set; get; }
    }
}
