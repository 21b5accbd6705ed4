using System;

namespace UAManagement.Capture
{
    /// <summary>
    /// Mappen-Prositionen (SYS_MAPPEN)
    /// </summary>
    public sealed class FolderInfo : IManageInfo, ICloneable
    {
        /// <summary>
        /// Eindeutige GUID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// GUID des Stapels in dem diese Mappe aufbewahrt wird
        /// </summary>
        public string STAPEL_ID { get; set; }

        /// <summary>
        /// Name der Mappe (eindeutig innerhalb des Stapels)
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// Position der Mappe im Stapel
        /// </summary>
        public int POS { get; set; }

        /// <summary>
        /// Zeitpunkt der Erstellung der Mappe
        /// </summary>
        public DateTime ERSTELLT { get; set; }

        /// <summary>
        /// Benutzer die die Mappe erstellt hat. (Name der max. 63 Stellen hat)
        /// </summary>
        public string ERSTELLER { get; set; }

        /// <summary>
        /// aktueller Zustand / Phase in dem sich der Mappen Verarbeitung befindet.
        /// </summary>
        public int FolderType { get; set; }

        /// <summary>
        /// aktuelle Projektnummer.
        /// </summary>
        public string PROJECTNR { get; set; }

        /// <summary>
        /// Stored and read with the other columns; Create and ModifyForCapDiag write it, Modify
        /// does not.
        /// </summary>
        public string ARO { get; set; }

        /// <summary>
        /// Feld kann gefüllt werden wenn dann die vordefinierte Verarbeitung übersommen würde und
        /// nicht in den erwarteten LAPS mappen verschwindet wird die Verarbeitung immer bis zum Eintreten dieses Vorgang wiederholt. Eine die die Verarbeitung angestoßen hat muss sich darum kümmern
        /// und das Feld wieder leeren.
        /// </summary>
        public string WORKING_JOB_ID { get; set; }

        /// <summary>
        /// Flag das erstmal gefüllt werden muss wenn die Abarbeitung in die Fehlerseite geht.
        /// </summary>
        public int ERROR_FLAG { get; set; }

        /// <summary>
        /// Informationsfeld das eine Info zur Mappe enthalten kann, wenn die Mappenabarbeitung einen InfoTrigger auslöst.
        /// Siehe auch : InfoTrigger
        /// </summary>
        public string INFO { get; set; }

        /// <summary>
        /// Erkannter Fehler
        /// </summary>
        public CManageError Error { get; set; }

        /// <summary>
        /// Erstellt eine Kopie der aktuellen Instanz ohne Fehler
        /// </summary>
        public object Clone()
        {
            // The copy is shallow, but every member except Error is a string, int or DateTime, so
            // clone and original do not share any state that can change.
            FolderInfo clone = (FolderInfo)MemberwiseClone();
            // The clone starts without an error even if the original has one.
            clone.Error = null;
            return clone;
        }
    }
}
