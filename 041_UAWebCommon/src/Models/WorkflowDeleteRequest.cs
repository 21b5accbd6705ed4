/*
 * Names one workflow to delete by its id.
 */
namespace UAWebCommon.Models;

public class WorkflowDeleteRequest
{
    public string id { get; set; }
}
