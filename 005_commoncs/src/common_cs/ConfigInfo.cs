namespace common_cs
{
    /// <summary>
    /// Puffert die aktuellen Informationen der .ini-Konfigurationsdatei
    /// </summary>
    public class ConfigInfo
    {
        /// <summary>
        /// Gibt den gepufferten Pfad der .ini-Datei an.
        /// </summary>
        public string IniFilePath { get; set; }

        /// <summary>
        /// Gibt den gepufferten Namen der .ini-Datei an.
        /// </summary>
        public string IniFileName { get; set; }

        /// <summary>
        /// Gibt die gepufferte Konfigurationsnummer an.
        /// </summary>
        public int ConfNumber { get; set; }
    }
}
