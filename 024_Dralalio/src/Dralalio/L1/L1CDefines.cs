namespace Dralalio.L1
{
    /// <summary>
    /// Length limits shared by the validators. The *_DB_MAX_LEN values are meant to match the
    /// column widths in the database.
    /// </summary>
    public class L1CDefines
    {
        /// <summary>
        /// Die maximale Anzahl der Zeichen beim BenuztzerKuerzel
        /// </summary>
        public const int KUERZEL_MAX_LEN = 2;
        /// <summary>
        /// Die minimale Anzahl der Zeichen beim BenuetzerKuerzel
        /// </summary>
        public const int KUERZEL_MIN_LEN = 2;

        /// <summary>
        /// Maximal Len für den char Collumn in der Datenbank
        /// </summary>
        public const int DEFAULT_CHAR_COLLUMN_LEN = 255;

        /// <summary>
        /// Max Lengtth für Objektpfad
        /// </summary>
        public const int DEFLEN = 255;

        /// <summary>
        /// DB Max Len für Benutzer Kuerzel
        /// </summary>
        public const int BEN_KUERZEL_DB_MAX_LEN = 12;
        /// <summary>
        /// DB Max Len für Benutzer Name
        /// </summary>
        public const int BEN_NAME_DB_MAX_LEN = 255;
        /// <summary>
        /// DB Max Len für Benutzer Passwort
        /// </summary>
        public const int BEN_PASSWORT_DB_MAX_LEN = 128;
        /// <summary>
        /// DB Max Len für Benutzer Rechte
        /// </summary>
        public const int BEN_RECHTE_DB_MAX_LEN = 255;

        /// <summary>
        /// DB Max Len für Benutzer Windows-Kontoname
        /// </summary>
        public const int BEN_WIN_KTO_NAME_DB_MAX_LEN = 255;

        /// <summary>
        /// DB Max Len für Benutzer Fibu-Benutzer
        /// </summary>
        public const int BEN_FIBUUSER_DB_MAX_LEN = 255;
        /// <summary>
        /// DB Max Len für Benutzer Fibu-Passwort
        /// </summary>
        public const int BEN_FIBUPWD_DB_MAX_LEN = 255;

        /// <summary>
        /// DB Max Len für Benutzer Windows-Kontopasswort
        /// </summary>
        public const int BEN_WIN_KTO_PASSWD_DB_MAX_LEN = 255;


        /// <summary>
        /// DB Max Len für Gruppe Name
        /// </summary>
        public const int GRP_NAME_DB_MAX_LEN = 20;
        /// <summary>
        /// DB Max Len für Gruppe Beschreibung
        /// </summary>
        public const int GRP_BESCHR_DB_MAX_LEN = 255;
        /// <summary>
        /// DB Max Len für Gruppe Rechte
        /// </summary>
        public const int GRP_RECHTE_DB_MAX_LEN = 255;

       
    }
}
