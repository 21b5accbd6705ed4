using UAManagement.Interfaces;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Repräsentiert ein Array 
    /// aus der Tabelle DEBKRED 
    /// (Personenkonto)
    /// </summary>
    public class PersonenKontoInfos : IManageInfo
    {
        /// <summary>
        /// Eine nicht-null Wert zeigt ein Fehler bei
        /// der Bearbeitung 
        /// </summary>
        public CManageError Error { get; set; }

        /// <summary>
        /// Array der Personenkonten 
        /// </summary>
        public PersonenKontoInfo[] Result { get; set; }

       
    }
}
