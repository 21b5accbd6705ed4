/*
 * Returns the document id a workflow start concerned, together with an error object.
 */
using UAManagement;

namespace UAWebCommon.Models;

public class StartWorkflowWebResult
{
    public string DOCID { get; set; }

    public CManageError Error { get; set; }
}
