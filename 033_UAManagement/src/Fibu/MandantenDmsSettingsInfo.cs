namespace UAManagement.Fibu
{
    /// <summary>
    /// Per-client archive export settings, mapped from the DMS_* integer columns of MandantInfo,
    /// where 1 means true and any other value false.
    /// </summary>
    public class MandantenDmsSettingsInfo : IManageInfo
    {
        public bool AllowOverwriteGlobalSettings { get; set; }
        public bool AllowExport { get; set; }
        public int OutFileFormat { get; set; }
        public string ExportFolder { get; set; }
        /// <summary>
        /// May be null when passed to Set, which then leaves the stored post-run settings
        /// unchanged.
        /// </summary>
        public UAManagement.SystemClasses.PostExecutingInfo DMSPostExecutingInfo { get; set; }
        /// <summary>
        /// Im Fehlerfall
        /// Wenn null, dann war der Aufruf korrekt.
        /// </summary>
        public CManageError Error { get; set; }
    }
}
