/*
 * Enumerations for client startup results, DATEV direct-import formats, external DMS output file
 * types, accounting context status, installation types and how the next document is chosen.
 */
namespace Dralalio.Context
{
    /// <summary>
    /// OK is zero and each other value names one startup check that failed, so any nonzero state
    /// means the client did not come up.
    /// </summary>
    public enum CLIENT_STATE
    {
        OK = 0,
        FAIL_UNIDES_INI_ACCESS = 1,
        FAIL_SN_INI_ACCESS = 2,
        FAIL_DRALALIO_DIR_ACCESS = 3,
        FAIL_DRALALIO_WRITE_ACCESS = 4,
        FAIL_BASE_DIR_VALIDATION = 5,
        FAIL_DB_CONNECTION = 6,
        FAIL_BUILD_SYSTEM_CONTEXT = 7,
        FAIL_SERVER_VERSION_CHECK = 8,
        FAIL_CLIENT_VERSION_CHECK = 9,
        FAIL_ARC_WRITE_ACCESS = 10
    }

	public enum DATEV_DIREKTIMPORT_TYPE
	{
		ASCIIFormat = 0,
		KRExport = 1,
		DatevAustauschformat = 2
	}

	public enum ExtDmsOutFileType
	{
        DEFAULT = 0,
		MULTI_TIFF = 1,
		PDF = 2
	}

	public enum FibuContextStatus
	{
		OK = 0
	}

	/// <summary>
	/// NOT_SET is the last value, 8, so the default value 0 is IDE and not "unset".
	/// </summary>
	public enum INSTTYP
	{
		IDE = 0,
		IEP = 1,
		ICL = 2,
		ISE = 3,
		ISC = 4,
		TCL = 5,
		TSE = 6,
		TSC = 7,
		NOT_SET = 8
	}

	/// <summary>
	/// Values are implicit: NEXTVISIBLE 0, NEXTVISIBLEUNLOCKED 1, NONE 2, so NONE is not the
	/// default.
	/// </summary>
	public enum SearchNextDocModi
	{
		NEXTVISIBLE,
		NEXTVISIBLEUNLOCKED,
		NONE
	}
}
