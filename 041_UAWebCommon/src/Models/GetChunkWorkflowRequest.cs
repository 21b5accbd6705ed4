/*
 * Asks for workflow entries from index from to index to for a user and modul, narrowed by a filter
 * string.
 */
namespace UAWebCommon.Models;

public class GetChunkWorkflowRequest
{
    public string user { get; set; }

    public int modul { get; set; }

    public string filter { get; set; }

    public int from { get; set; }

    public int to { get; set; }
}
