// Missing own types: result states of archive document access (Archive.*) and the kind
// of change a document container reports (DocChangedEventArgs).
namespace Dralalio.Common
{
    public enum ARC_ACCESS_STATE
    {
        OK,
        FAIL_USER_LOGIN,
        FAIL_ARGUMENT_CHECK,
        FAIL_DB_CONNECTION,
        FAIL_ARC_SYS_EXCEPTION,
        FAIL_LOAD_DOC_PAGE,
        FAIL_SEG_ACCESS,
        FAIL_DESTINATION_PATH_ACCESS,
        DOC_NOT_EXIST,
        DOC_PAGE_DESTINATION_INVALID,
        NO_DOC_READ_RIGHT,
        NO_DOCUMENT,
        UNKNOW_ERROR,
    }

    public enum DOCUMENT_CONTAINER_ACTION
    {
        NONE,
        CHAINED_DOKS_CHANGED,
    }
}
