namespace UAManagement.Fibu
{
    /// <summary>
    /// Repräsentiert die Struktur einer 
    /// Zeile aus der Tabelle KONTEN 
    /// (Sachkonto)
    /// </summary>
    public class SachKontoInfo : KontoInfoBase
    {
        /// <summary>
        /// Kostenstelle
        /// </summary>
        public string KST { get; set; }

        /// <summary>
        /// Ktr
        /// </summary>
        public string KTR { get; set; }
    }
}
