using UAManagement.Interfaces;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Die Grundklasse für Kontoarten
    /// </summary>
    public class KontoInfoBase : IManageInfo, IMandantIdentification
    {
        /// <summary>
        /// Mandantennummer
        /// </summary>
        public int MANDNR { get; set; }

        /// <summary>
        /// Kanzleinummer
        /// </summary>
        public int KANZLEI { get; set; }

        /// <summary>
        /// Buchhandsteilnummer
        /// </summary>
        public int FIBU { get; set; }

        /// <summary>
        /// Betriebsnummer
        /// </summary>
        public int BETRIEBNR { get; set; }

        /// <summary>
        /// laufende Auftrragsnumer 
        /// </summary>
        public int NR { get; set; }

        /// <summary>
        /// Beschreibung des Kontos
        /// </summary>
        public string BEZEICHNUNG { get; set; }

        /// <summary>
        /// Ein nicht null Wert zeigt ein Fehler
        /// bei der Bearbeitung
        /// </summary>
        public CManageError Error { get; set; }
        
    }
}
