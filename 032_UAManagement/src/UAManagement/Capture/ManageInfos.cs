using System;

namespace UAManagement.Capture
{
    /// <summary>
    /// Data record for one scan batch. Clone gives a shallow copy, so string and object members are
    /// shared with the source, but the Error field is never carried over.
    /// </summary>
    public class StapelInfo : IManageInfo, ICloneable
    {
        /// <summary>
        /// ID des Stapels
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        public string NAME { get; set; }
        /// <summary>
        /// Person, die den Stapel erstellt hat
        /// </summary>
        public string USER_ID { get; set; }
        /// <summary>
        /// Beschreibung
        /// </summary>
        public string BESCHREIBUNG { get; set; }
        /// <summary>
        /// Modul
        /// </summary>
        public int MODUL { get; set; }
        /// <summary>
        /// LagerortID
        /// </summary>
        public int LO_ID { get; set; }
        /// <summary>
        /// Mandant
        /// </summary>
        public int MANDNR { get; set; }
        /// <summary>
        /// Art
        /// </summary>
        public int ART { get; set; }
        /// <summary>
        /// Erfassungszeitraum
        /// </summary>
        public int BUPERIODE { get; set; }    // Jahr + Periode
        /// <summary>
        /// Zusätzliche Information 1
        /// </summary>
        public string ZUS_INFO1 { get; set; }
        /// <summary>
        /// Zusätzliche Information 2
        /// </summary>
        public string ZUS_INFO2 { get; set; }
        /// <summary>
        /// Zusätzliche Information 3
        /// </summary>
        public string ZUS_INFO3 { get; set; }
        /// <summary>
        /// Erstellt am
        /// </summary>
        public DateTime ERSTELLT { get; set; }
        /// <summary>
        /// Person, die den Stapel erstellt hat
        /// </summary>
        public string ERSTELLER { get; set; }
        /// <summary>
        /// Kanzlei
        /// </summary>
        public int KANZLEI { get; set; }
        /// <summary>
        /// Betriebsnr
        /// </summary>
        public int BETRIEBNR { get; set; }
        /// <summary>
        /// Position des Stapels
        /// </summary>
        public int POS { get; set; }
        /// <summary>
        /// ARO der Hauptadresse der Belegmaske
        /// </summary>
        public string ARO { get; set; }
        /// <summary>
        /// Kennung der Maske des Stapels, sofern alle Belege mit der selben Maske verknüpft werden sollen.
        /// </summary>
        public string MASK_ID { get; set; }
        /// <summary>
        /// Kennung der Maske des Stapels gemappt auf die Belegart, sofern alle Belege mit der selben Maske verknüpft werden sollen.
        /// </summary>
        public string MASKNAME { get; set; }
        /// <summary>
        /// Err-Objekt
        /// </summary>
        public CManageError Error { get; set; }

        /// <summary>
        /// Ist der Stapel indiziert, so werden hier die Dokumentengenerierungsparameter erfasst.
        /// </summary>
        public long PK_NR { get; set; }
        /// <summary>
        /// Sollen nicht indizierte Dokumente im Scan-Punkt in einer Indexmaske erfasst werden?
        /// </summary>
        public int DIRTY_FLAG { get; set; }

        /// <summary>
        /// Klonen des existierenden Objekts
        /// </summary>
        /// <returns>geklontere Objekt</returns>
        public object Clone()
        {
            // MemberwiseClone copies every field by value or by reference, so a clone needs no
            // hand-kept list of properties when new ones are added.
            StapelInfo i = (StapelInfo)this.MemberwiseClone();
            // Clearing Error keeps a failure recorded on the source batch from showing up on the
            // copy.
            i.Error = null; // Fehler werden nicht kopiert
            return i;
        }
    }
    /// <summary>
    /// Result wrapper for a batch query. Result may be null when Error is set, so callers check
    /// Error first.
    /// </summary>
    public class StapelInfos : IManageInfo
    {
        public StapelInfo[] Result { get; set; }
        /// <summary>
        /// Enthält evtl. vorhandene Fehler
        /// </summary>
        public CManageError Error { get; set; }
    }

}
