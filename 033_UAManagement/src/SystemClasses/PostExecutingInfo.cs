namespace UAManagement.SystemClasses
{
    /// <summary>
    /// Result handed back after a call. It says whether the calling program may be started, and
    /// with which path and parameters.
    /// </summary>
    public partial class PostExecutingInfo
    {
        /// <summary>
        /// Wenn false, darf das Exe, das den Aufruf gestartet hat,  
        /// nicht gestartet werden.
        /// </summary>
        public bool AllowStartApplication { get; set; }

        /// <summary>
        /// Pfad der Datei, die geöffnet werden soll
        /// </summary>
        public string ApplicationPath { get; set; }

        /// <summary>
        /// Ein String-Array zum übermitteln von
        /// Zusatzparameter
        /// </summary>
        public string[] ApplicationParameter { get; set; } 
    }
}
