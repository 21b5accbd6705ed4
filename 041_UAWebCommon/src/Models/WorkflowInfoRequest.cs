/*
 * Asks for workflow information for a user and modul.
 */
namespace UAWebCommon.Models;

public class WorkflowInfoRequest
{
    public string user { get; set; }

    public int modul { get; set; }
}
