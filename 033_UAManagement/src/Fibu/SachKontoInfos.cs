using UAManagement.Interfaces;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Repräsentiert ein Array 
    /// aus der Tabelle KONTEN 
    /// (Sachkonto)
    /// </summary>
    public class SachKontoInfos : IManageInfo
    {
        /// <summary>
        /// Array mit Sachkonten
        /// </summary>
        public SachKontoInfo[] Result { get; set; }

        /// <summary>
        /// Ein nicht-null Werte zeigt ein Fehler bei
        /// der Bearbeitung
        /// </summary>
        public CManageError Error { get; set; }
    }
}
