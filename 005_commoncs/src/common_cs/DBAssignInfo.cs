namespace common_cs
{
    /// <summary>
    /// Repräsentiert die Zuordnung eines DMS-Lizenzschlüssels zu einem Subjekt
    /// </summary>
    public class DBAssignInfo
    {
        private string _CODE;
        public string CODE { get => _CODE; set => _CODE = value; }

        /// <summary>
        /// Lookups ignore case, but a null value here breaks them.
        /// </summary>
        private string _SubjectName;
        public string SubjectName { get => _SubjectName; set => _SubjectName = value; }

        /// <summary>
        /// Per-assignment activation flag, kept separately from the key's own Aktivated.
        /// </summary>
        private bool _bAktivated;

        public bool Aktivated { get => _bAktivated; set => _bAktivated = value; }
    }
}
