/*
 * Collects length limits as compile-time constants: lengths for short codes and default character
 * columns, and maximum database column lengths for user and group records.
 */
namespace UAManagement
{
    public class CDefines
    {
        #region Statische Konstanten 255
        /// <summary>
        /// Equal minimum and maximum allow exactly two characters wherever both bounds are checked.
        /// </summary>
        public const int KUERZEL_MAX_LEN = 2;
        public const int KUERZEL_MIN_LEN = 2;
        public const int DEFAULT_CHAR_COLLUMN_LEN = 255;
        public const int DEFLEN = 255;
        #endregion

        #region Benutzer und Gruppenverwaltung
        public const int BEN_KUERZEL_DB_MAX_LEN = 12;
        public const int BEN_NAME_DB_MAX_LEN = 255;
        public const int BEN_PASSWORT_DB_MAX_LEN = 128;
        public const int BEN_RECHTE_DB_MAX_LEN = 255;
        public const int BEN_WIN_KTO_NAME_DB_MAX_LEN = 255;
        public const int BEN_FIBUUSER_DB_MAX_LEN = 255;
        public const int BEN_FIBUPWD_DB_MAX_LEN = 255;
        public const int BEN_WIN_KTO_PASSWD_DB_MAX_LEN = 255;
        public const int GRP_NAME_DB_MAX_LEN = 20;
        public const int GRP_BESCHR_DB_MAX_LEN = 255;
        public const int GRP_RECHTE_DB_MAX_LEN = 255;

        #endregion
    }
}
