/*
 * Document source and issue view enums; CAPTURE_DB and ARCHIVE are 1 and 2 in both source enums.
 */
using UAManagement.WorkflowManagment;

namespace UAManagement.Viewer
{

    public enum DL_DOC_SOURCE
    {

        CAPTURE_DB = 1,

        ARCHIVE,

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

    }
}
