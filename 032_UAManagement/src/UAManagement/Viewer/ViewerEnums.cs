using UAManagement.WorkflowManagment;

namespace UAManagement.Viewer
{

    /// <summary>
    /// Starts at 1 while WEB_DOC_SOURCE starts at 0, so CAPTURE_DB is 1 in both but ARCHIVE is 2 in
    /// both only by coincidence of the extra member.
    /// </summary>
    public enum DL_DOC_SOURCE
    {

        CAPTURE_DB = 1,

        ARCHIVE,

        // Added for callers that use these names.
        PROD_WORKFLOW = 3,
        SPECIFIED_DOC_SOURCE = 4,
        DMS = 5,
        UADMS = 6,
        DOCUMENTS = 7,
        BATCHJOB = 8,
        ARCHIV = ARCHIVE,
        ARC = ARCHIVE,
        ARC_DOC = ARCHIVE,
        unidesarchiv = ARCHIVE,
        CAP = CAPTURE_DB
    }

    public enum WEB_DOC_SOURCE
    {
        CAPTURE_CACHE = 0,

        CAPTURE_DB,

        ARCHIVE,

    }

    public enum ISSUE_TYPE
    {

        DOCUMENT_VIEW = 0,

        WORKFLOW_VIEW,

        // Added for callers that use these names.
        DELIVERY_JOB = 2,
        DL_EMAIL = 3,
        PUBLISH = 4,
        DOC_INDEX = 5,
        ISSUED_BY_ND = 6,
        Archiv = 7,
        DEEPLINK = 8,
        PUBLIC = 9,
        DEEPLINK_GAST = 10,
        WEBLINK = 11,
        DOC = DOCUMENT_VIEW,
        DIRECT_DOCUMENT = DOCUMENT_VIEW,
        VIEW = DOCUMENT_VIEW,
        OPEN_DOCUMENT = DOCUMENT_VIEW,
        WORKFLOW = WORKFLOW_VIEW
    }
}
