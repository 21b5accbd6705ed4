/*
 * Holds a total count and a filtered count.
 */
namespace UAWebCommon.Models;

public class WorkflowCountInfo
{
    public int Count { get; set; }

    public int FilteredCount { get; set; }
}
