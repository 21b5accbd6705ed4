// Missing own type: kinds of system jobs dispatched by SystemJobExecuteActions.Execute.
namespace Dralalio.UACommon.SystemActivity
{
    public enum SystemJobTypes
    {
        NONE,
        SYS_JOB_XML_CAPTURE_EXPORT,
        SYS_JOB_CSV_ARCHIV_EXPORT,
        SYS_JOB_ARCHIV_EMAIL_SEND,
        SYS_JOB_RULE_MASKS_EXPORT,
        SYS_JOB_SAVE_AS,
        SYS_ARCHIVE_WF,
        SYS_JOB_EXTERN_FIBU,
    }
}
