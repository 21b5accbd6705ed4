/*
 * Answers whether an account tied to a document has a workflow, with its id and notes flag, or
 * returns an error.
 */
using UAManagement;

namespace UAWebCommon.Models;

public class CheckKontoWorkflowResult
{
    public string DOCID { get; set; }

    public long KONTO { get; set; }

    public bool HAS_WF { get; set; }

    public string WF_ID { get; set; }

    public bool HAS_ENABLE_WF_NOTES { get; set; }

    public CManageError Error { get; set; }
}
