namespace Dralalio
{
    /// <summary>
    /// Outcome of a workflow lookup, with a name and a note. The constructor sets Result to OK (0),
    /// so failure codes must be assigned explicitly.
    /// </summary>
    public class WorkflowInfoResult
    {
        public string Anmerkung { get; set; }

        public string WFNAME { get; set; }

        public WorkflowInfoResult()
        {
            Result = WFInfoResult.OK;
        }

        public WFInfoResult Result { get; set; }

        public enum WFInfoResult
        {
            OK = 0,
            WF_NOT_EXISTS = 1,
            WFSERVER_UNAVAILABLE = 2,
            STD_NOT_PRESENT = 3,
            COMMUNICATON_ERROR = 4,
            DEACTIVATED = 5,
        }
    }
}
